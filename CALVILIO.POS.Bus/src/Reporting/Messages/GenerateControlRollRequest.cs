/*
 * Request that lists invoice ids for a control roll and says whether to include totals. The id
 * array starts empty, not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class GenerateControlRollRequest : AbstractMessage
{
	public GenerateControlRollRequest()
	{
		InvoiceIds = Array.Empty<Int32>();
		IncludeTotals = false;
	}
	public Int32[] InvoiceIds { get; set; }
	public Boolean IncludeTotals { get; set; }
}

/*
 * Request for the cancellations report grouped by user and product. It covers a From–To range and
 * is filtered by POS group ids and category ids. Both dates default to DateTime.MinValue, and both
 * id arrays default to empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetCancellationsByUserAndProductReportRequest : AbstractMessage
{
	public GetCancellationsByUserAndProductReportRequest()
	{
		From = DateTime.MinValue;
		To = DateTime.MinValue;
		PosGroupsIds = Array.Empty<Int32>();
		CategoryIds = Array.Empty<Int32>();
	}

	public DateTime From { get; set; }
	public DateTime To { get; set; }
	public Int32[] PosGroupsIds { get; set; }
	public Int32[] CategoryIds { get; set; }
}

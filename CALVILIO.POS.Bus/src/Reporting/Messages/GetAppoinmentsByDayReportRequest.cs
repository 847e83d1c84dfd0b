/*
 * Request for the appointments-by-day report over a From–To range. It is filtered by POS group ids
 * and can be limited to pending entries.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAppoinmentsByDayReportRequest : AbstractMessage
{
	public GetAppoinmentsByDayReportRequest()
	{
		// Both dates default to DateTime.MinValue, the id list defaults to an empty array, and
		// pending-only filtering is off.
		From = DateTime.MinValue;
		To = DateTime.MinValue;
		PosGroupsIds = Array.Empty<Int32>();
		ShowOnlyPendings = false;
	}

	public DateTime From { get; set; }
	public DateTime To { get; set; }
	public Int32[] PosGroupsIds { get; set; }
	public Boolean ShowOnlyPendings { get; set; }
}

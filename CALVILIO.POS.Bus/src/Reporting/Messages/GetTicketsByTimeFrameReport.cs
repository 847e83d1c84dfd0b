/*
 * Request and response messages for a tickets report grouped by time frame. The request holds a
 * date range, POS group ids, a time frame group id and a delivery-note switch. The response starts
 * with an empty TicketsByTimeFrameReportDTO.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetTicketsByTimeFrameReportRequest : AbstractMessage
{
    public GetTicketsByTimeFrameReportRequest()
    {
        From = DateTime.MinValue;
        To = DateTime.MinValue;
        PosGroupsIds = new int[] { };
        // TimeFrameGroupId is set to 0 explicitly, so a new request names no time frame group.
        TimeFrameGroupId = 0;
        IncludeDeliveryNotes = false;
    }

    public DateTime From { get; set; }

    public DateTime To { get; set; }

    public int[] PosGroupsIds { get; set; }

    public int TimeFrameGroupId { get; set; }

    public bool IncludeDeliveryNotes { get; set; }
}

[TypeScriptMessage]
public class GetTicketsByTimeFrameReportResponse : AbstractMessage
{
    public GetTicketsByTimeFrameReportResponse()
    {
        Report = new TicketsByTimeFrameReportDTO();
    }

    public TicketsByTimeFrameReportDTO Report { get; set; }
}

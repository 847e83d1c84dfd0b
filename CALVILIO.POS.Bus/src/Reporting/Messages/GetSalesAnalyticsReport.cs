/*
 * Request and response messages for the sales analytics report. The request takes a date range,
 * POS group ids, a time frame group id and a delivery-note switch. The response starts with an
 * empty analytics DTO.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetSalesAnalyticsReportRequest : AbstractMessage
{
    public GetSalesAnalyticsReportRequest()
    {
        From = DateTime.MinValue;
        To = DateTime.MinValue;
        // Array.Empty<int>() hands back a shared empty array, so no new array is allocated per
        // request.
        PosGroupsIds = Array.Empty<int>();
        // TimeFrameGroupId starts at 0, meaning no group has been chosen yet.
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
public class GetSalesAnalyticsReportResponse : AbstractMessage
{
    public GetSalesAnalyticsReportResponse()
    {
        Report = new SalesAnalyticsReportDTO();
    }

    public SalesAnalyticsReportDTO Report { get; set; }
}

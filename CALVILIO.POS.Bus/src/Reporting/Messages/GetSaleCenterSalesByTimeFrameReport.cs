/*
 * Request and response messages for a sales report that groups sale centers by time frame. The
 * request holds a date range, POS group ids, a time frame name and a time frame group id. Unlike
 * the product variants, it has no delivery-note switch.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetSaleCenterSalesByTimeFrameReportRequest : AbstractMessage
{
    public GetSaleCenterSalesByTimeFrameReportRequest()
    {
        From = DateTime.MinValue;
        To = DateTime.MinValue;
        PosGroupsIds = new int[] { };
        // The name starts empty and the group id starts at 0, so a new request has no selected
        // time frame.
        TimeFrameName = string.Empty;
        TimeFrameGroupId = 0;
    }

    public DateTime From { get; set; }

    public DateTime To { get; set; }

    public int[] PosGroupsIds { get; set; }

    public string TimeFrameName { get; set; }

    public int TimeFrameGroupId { get; set; }
}

[TypeScriptMessage]
public class GetSaleCenterSalesByTimeFrameReportResponse : AbstractMessage
{
    public GetSaleCenterSalesByTimeFrameReportResponse()
    {
        Report = new SaleCenterSalesByTimeFrameReportDTO();
    }

    public SaleCenterSalesByTimeFrameReportDTO Report { get; set; }
}

/*
 * Request and response messages for a product sales report grouped by time frame. The request
 * holds a date range, POS group ids, a time frame name and group id, and a delivery-note switch.
 * Constructors set strings and arrays to empty values and the DTO to a new instance.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetProductSalesByTimeFrameReportRequest : AbstractMessage
{
    public GetProductSalesByTimeFrameReportRequest()
    {
        From = DateTime.MinValue;
        To = DateTime.MinValue;
        PosGroupsIds = new int[] { };
        // TimeFrameName starts as an empty string and TimeFrameGroupId as 0, so a new request has
        // no null text and no chosen group.
        TimeFrameName = string.Empty;
        TimeFrameGroupId = 0;
        IncludeDeliveryNotes = false;
    }

    public DateTime From { get; set; }

    public DateTime To { get; set; }

    public int[] PosGroupsIds { get; set; }

    public string TimeFrameName { get; set; }

    public int TimeFrameGroupId { get; set; }

    public bool IncludeDeliveryNotes { get; set; }
}

[TypeScriptMessage]
public class GetProductSalesByTimeFrameReportResponse : AbstractMessage
{
    public GetProductSalesByTimeFrameReportResponse()
    {
        Report = new ProductSalesByTimeFrameReportDTO();
    }

    public ProductSalesByTimeFrameReportDTO Report { get; set; }
}

/*
 * Request and response messages for a purchases analytics report. The request filters by a date
 * range and warehouse ids given as integers. The response starts with an empty analytics DTO.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetPurchasesAnalyticsReportRequest : AbstractMessage
{
    public GetPurchasesAnalyticsReportRequest()
    {
        From = DateTime.MinValue;
        To = DateTime.MinValue;
        // Array.Empty<int>() gives a shared empty array, so WarehouseIds is non-null but holds no
        // ids on a new request.
        WarehouseIds = Array.Empty<int>();
    }

    public DateTime From { get; set; }
    public DateTime To { get; set; }
    public int[] WarehouseIds { get; set; }
}

[TypeScriptMessage]
public class GetPurchasesAnalyticsReportResponse : AbstractMessage
{
    public GetPurchasesAnalyticsReportResponse()
    {
        Report = new PurchasesAnalyticsReportDTO();
    }
    public PurchasesAnalyticsReportDTO Report { get; set; }
}

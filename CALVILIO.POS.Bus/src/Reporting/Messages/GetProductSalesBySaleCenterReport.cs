/*
 * Request and response messages for a product sales report split by sale center, plus a second
 * response that holds the same kind of report as raw file bytes. The request filters by a date
 * range, POS group ids, one sale center id and a delivery-note switch. Each constructor gives
 * arrays and DTOs empty, non-null values.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetProductSalesBySaleCenterReportRequest : AbstractMessage
{
    public GetProductSalesBySaleCenterReportRequest()
    {
        // From and To both start at DateTime.MinValue. A caller that sets neither one sends two
        // equal bounds at the earliest representable date.
        From = DateTime.MinValue;
        To = DateTime.MinValue;
        PosGroupsIds = new int[] { };
        SaleCenterId = 0;
        IncludeDeliveryNotes = false;
    }

    public DateTime From { get; set; }

    public DateTime To { get; set; }

    public int[] PosGroupsIds { get; set; }

    public int SaleCenterId { get; set; }

    public bool IncludeDeliveryNotes { get; set; }
}

[TypeScriptMessage]
public class GetProductSalesBySaleCenterReportResponse : AbstractMessage
{
    public GetProductSalesBySaleCenterReportResponse()
    {
        Report = new ProductSalesBySaleCenterReportDTO();
    }

    public ProductSalesBySaleCenterReportDTO Report { get; set; }
}

/// <summary>
/// The product sales by sale center report rendered as a file.
/// </summary>
[TypeScriptMessage]
public class GetProductSalesBySaleCenterFileReportResponse : AbstractMessage
{
    /// <summary>
    /// The property initializer gives Report an empty byte array instead of null, so a new response
    /// reads as a zero-length file.
    /// </summary>
    public byte[] Report { get; set; } = new byte[] { };
}

/*
 * Request and response messages for the general product sales report. The request adds a free-text
 * SortOrder, family ids and a switch for products with no sales to the usual date range, POS group
 * and delivery-note filters. Constructors give all members non-null defaults.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetProductSalesReportRequest : AbstractMessage
{
    public GetProductSalesReportRequest()
    {
        From = DateTime.MinValue;
        To = DateTime.MinValue;
        // Array.Empty<int>() returns a shared cached empty array. PosGroupsIds and FamiliesIds
        // therefore start empty and non-null without a new allocation per request.
        PosGroupsIds = Array.Empty<int>();
        SortOrder = string.Empty;
        FamiliesIds = Array.Empty<int>();
        // Both switches start false, so a default request covers only sold products and leaves out
        // delivery notes.
        IncludeNotSoldProducts = false;
        IncludeDeliveryNotes = false;
    }

    public DateTime From { get; set; }

    public DateTime To { get; set; }

    public int[] PosGroupsIds { get; set; }

    public string SortOrder { get; set; }

    public int[] FamiliesIds { get; set; }

    public bool IncludeNotSoldProducts { get; set; }

    public bool IncludeDeliveryNotes { get; set; }
}

[TypeScriptMessage]
public class GetProductSalesReportResponse : AbstractMessage
{
    public GetProductSalesReportResponse()
    {
        Report = new ProductSalesReportDTO();
    }

    public ProductSalesReportDTO Report { get; set; }
}

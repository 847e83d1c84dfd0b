/*
 * Request and response messages for a taxes by customer report. The request takes a date range,
 * POS group ids, free text to filter customers and a switch for basic invoices. The response
 * starts with an empty report DTO.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetTaxesByCustomerReportRequest : AbstractMessage
{
    public GetTaxesByCustomerReportRequest()
    {
        From = DateTime.MinValue;
        To = DateTime.MinValue;
        PosGroupsIds = new int[] { };
        // CustomerFilterText starts as an empty string, so a new request carries no customer text,
        // and the value is never null.
        CustomerFilterText = string.Empty;
        // IncludeBasicInvoices defaults to false, so basic invoices must be requested explicitly.
        IncludeBasicInvoices = false;
    }

    public DateTime From { get; set; }

    public DateTime To { get; set; }

    public int[] PosGroupsIds { get; set; }

    public string CustomerFilterText { get; set; }

    public bool IncludeBasicInvoices { get; set; }
}

[TypeScriptMessage]
public class GetTaxesByCustomerReportResponse : AbstractMessage
{
    public GetTaxesByCustomerReportResponse()
    {
        Report = new TaxesByCustomerReportDTO();
    }

    public TaxesByCustomerReportDTO Report { get; set; }
}

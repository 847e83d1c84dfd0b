/*
 * Answers the invoices-by-customer report request. The report service builds the report for the
 * date range and POS groups. The handler then narrows that report's invoices in memory by a
 * customer text filter and writes the result back into the same report object.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetInvoicesByCustomerFileReportHandler(IReportService service) : AutoCommitMessageHandler<GetInvoicesByCustomerReportRequest>
{
    protected override AbstractMessage Process(GetInvoicesByCustomerReportRequest request)
    {
        InvoicesByCustomerReportDTO report = service.GetInvoicesByCustomerReport(request.From, request.To, request.PosGroupsIds);

        return new GetInvoicesByCustomerReportResponse() { Report = ApplyFiltersToReport(report, request) };
    }

    private InvoicesByCustomerReportDTO ApplyFiltersToReport(InvoicesByCustomerReportDTO report, GetInvoicesByCustomerReportRequest request)
    {
        var invoices = report.Invoices.AsEnumerable();

        // The filter is trimmed and lowercased, so " B12 " matches a CIF such as "b1234" or any
        // customer name containing "b12", whatever the case. Blank text keeps every invoice.
        var filter = request.CustomerFilterText.Trim().ToLowerInvariant();

        if(!string.IsNullOrEmpty(filter))
            invoices = invoices.Where(x => x.CustomerCif.ToLowerInvariant().Contains(filter) || x.CustomerName.ToLowerInvariant().Contains(filter));

        report.Invoices = invoices.ToArray();

        return report;
    }
}

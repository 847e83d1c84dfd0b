/*
 * Builds the product-sales-by-customer report: the service fetches it by date range and POS
 * groups, then ApplyFiltersToReport narrows its sales by the customer search text before it goes
 * into the response.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetCustomerSalesByProductReportHandler : AutoCommitMessageHandler<GetCustomerSalesByProductReportRequest>
{
    private readonly IReportService service;

    public GetCustomerSalesByProductReportHandler(IReportService service)
    {
        this.service = service;
    }

    protected override AbstractMessage Process(GetCustomerSalesByProductReportRequest request)
    {
        var report = service.GetCustomerSalesByProductReport(request.From, request.To, request.PosGroupsIds);

        return new GetCustomerSalesByProductReportResponse
        {
            Report = ApplyFiltersToReport(report, request)
        };
    }


    /// <summary>
    /// Filters in place: the same report object comes back with Sales replaced by the matching
    /// rows, and its other fields untouched.
    /// </summary>
    private ProductSalesByCustomerReportDTO ApplyFiltersToReport(ProductSalesByCustomerReportDTO report, GetCustomerSalesByProductReportRequest request)
    {
        var tmpSales = report.Sales.AsEnumerable();

        // Fltrado por texto de busqueda
        var filter = request.CustomerFilterText.Trim().ToLowerInvariant();
        // Search text that is empty or only whitespace leaves every sale in place.
        if (!String.IsNullOrEmpty(filter))
        {
            // Case-insensitive substring match on CIF or fiscal name; for example, " B12 " becomes
            // "b12" and keeps a sale whose CIF is "B1234".
            tmpSales = tmpSales.Where(x => x.CustomerCif.ToLowerInvariant().Contains(filter) ||
                                            x.CustomerFiscalName.ToLowerInvariant().Contains(filter));
        }

        // ToArray runs the deferred Where once, so Sales holds a concrete array.
        report.Sales = tmpSales.ToArray();
        return report;
    }
}

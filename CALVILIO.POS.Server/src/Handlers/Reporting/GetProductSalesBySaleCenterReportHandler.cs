/*
 * Answers a product-sales-by-sale-center report request. The report service builds the report from
 * the date range, POS groups and delivery-note flag, and ApplySortToReport can then move one sale
 * center's rows to the top. The same report object is returned with its Sales array replaced.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetProductSalesBySaleCenterReportHandler : AutoCommitMessageHandler<GetProductSalesBySaleCenterReportRequest>
    {
        private readonly IReportService service;

        public GetProductSalesBySaleCenterReportHandler(IReportService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetProductSalesBySaleCenterReportRequest request)
        {
            var report = service.GetProductSalesBySaleCenterReport(request.From,
                                                                   request.To,
                                                                   request.PosGroupsIds,
                                                                   request.IncludeDeliveryNotes);

            return new GetProductSalesBySaleCenterReportResponse
            {
                Report = ApplySortToReport(report, request.SaleCenterId)
            };
        }

        private ProductSalesBySaleCenterReportDTO ApplySortToReport(ProductSalesBySaleCenterReportDTO report,
                                                int saleCenter)
        {
            // A sale center id of 0 skips sorting and keeps the service's row order.
            if (saleCenter == 0)
            {
                return report;
            }

            ProductSalesBySaleCenterDTO[] reportSales = report.Sales;

            // False orders before true, so rows of the chosen center come first. With center 3, a
            // center-3 row of quantity 2 precedes a center-5 row of quantity 9. Each part is then
            // ordered by quantity descending, then format name.
            reportSales = reportSales.OrderBy(x => x.SaleCenterId != saleCenter)
                                     .ThenByDescending(x => x.TotalQuantity)
                                     .ThenBy(x => x.SaleFormatName)
                                     .ToArray();

            report.Sales = reportSales;

            return report;
        }
    }
}

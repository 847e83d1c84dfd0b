/*
 * Answers a product-sales-by-category file report request by fetching the report from the report
 * service for the request's date range, POS groups and delivery-note flag. It then trims and
 * reorders the report's sales rows according to the request's options. Process makes the service
 * call, and ApplyReportOptions shapes the rows and writes them back onto the same report object
 * that goes into the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetProductSalesByCategoryFileReportHandler : AutoCommitMessageHandler<GetProductSalesByCategoryFileReportRequest>
    {
        private readonly IReportService service;

        public GetProductSalesByCategoryFileReportHandler(IReportService service)
        {
            this.service = service;
        }

        /// <summary>
        /// The category, unsold-product and sort options are not passed to the service; they act
        /// only on the rows of the report it returns.
        /// </summary>
        protected override AbstractMessage Process(GetProductSalesByCategoryFileReportRequest request)
        {
            var report = service.GetProductSalesByCategoryReport(request.From,
                                                                  request.To,
                                                                  request.PosGroupsIds,
                                                                  request.IncludeDeliveryNotes);

            return new GetProductSalesByCategoryFileReportResponse
            {
                Report = ApplyReportOptions(request, report)
            };
        }

        /// <summary>
        /// Works on a local array and assigns it back to report.Sales at the end, so the caller
        /// gets the same DTO instance with its rows replaced.
        /// </summary>
        private ProductSalesByCategoryReportDTO ApplyReportOptions(GetProductSalesByCategoryFileReportRequest request,
                                                                   ProductSalesByCategoryReportDTO report)
        {
            ProductSalesByCategoryDTO[] reportSales = report.Sales;

            // Unless unsold products are requested, rows with a ProductQuantity of exactly zero
            // are dropped, while negative quantities are kept.
            if (!request.IncludeNotSoldProducts)
            {
                reportSales = reportSales.Where(x => x.ProductQuantity != decimal.Zero)
                                         .ToArray();
            }

            // This filter always runs, so only rows whose CategoryId appears in CategoriesIds
            // survive, and an empty list yields a report with no rows.
            reportSales = reportSales.Where(sale => request.CategoriesIds.Any(category => sale.CategoryId == category))
                                     .ToArray();

            // SortOrder is matched by plain string equality against the localized label, so a
            // value in another language or casing matches neither branch and the rows keep the
            // service's order.
            if (request.SortOrder == Localize.Text(WA.WA_PRODUCT_SALES_BY_CATEGORY_REPORT_UDS_FILTER))
            {
                // Groups are keyed by id and name together and ranked by total quantity, with the
                // rows inside each group ranked by their own quantity. For example, category A
                // with rows of 5 and 1 (total 6) and category B with one row of 4 give 5, 1, 4.
                reportSales = reportSales.GroupBy(x => new
                                         {
                                             x.CategoryId,
                                             x.CategoryName
                                         })
                                         .Select(group => new
                                         {
                                             CategoryQuantity = group.Sum(g => g.ProductQuantity),
                                             Values = group
                                         })
                                         .OrderByDescending(x => x.CategoryQuantity)
                                         .SelectMany(v => v.Values.OrderByDescending(x => x.ProductQuantity))
                                         .ToArray();
            }

            // Uses the same grouping as above, but ranks by summed and per-row ProductGrossAmount
            // instead of quantity.
            if (request.SortOrder == Localize.Text(WA.WA_PRODUCT_SALES_BY_CATEGORY_REPORT_AMOUNT_FILTER))
            {
                reportSales = reportSales.GroupBy(x => new
                                         {
                                             x.CategoryId,
                                             x.CategoryName
                                         })
                                         .Select(group => new
                                         {
                                             CategoryGrossAmount = group.Sum(g => g.ProductGrossAmount),
                                             Values = group
                                         })
                                         .OrderByDescending(x => x.CategoryGrossAmount)
                                         .SelectMany(v => v.Values.OrderByDescending(x => x.ProductGrossAmount))
                                         .ToArray();
            }

            report.Sales = reportSales;

            return report;
        }
    }
}

/*
 * Builds the product sales report response by fetching the report from the report service for the
 * requested dates, POS groups and delivery-note option, then trimming and reordering its sales
 * rows in memory. ApplyReportOptions replaces the Sales array on the fetched DTO and returns that
 * same object. The sort order is picked by comparing the request's SortOrder string with localized
 * texts, so it has to equal the text Localize.Text gives for the active language.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetProductSalesReportHandler : AutoCommitMessageHandler<GetProductSalesReportRequest>
    {
        private readonly IReportService service;

        public GetProductSalesReportHandler(IReportService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetProductSalesReportRequest request)
        {
            var report = service.GetProductSalesReport(request.From, request.To, request.PosGroupsIds, request.IncludeDeliveryNotes);
            return new GetProductSalesReportResponse
            {
                Report = ApplyReportOptions(request, report)
            };
        }

        private ProductSalesReportDTO ApplyReportOptions(GetProductSalesReportRequest request, ProductSalesReportDTO report)
        {
            var sales = report.Sales;

            if (!request.IncludeNotSoldProducts)
            {
                // Only rows with exactly zero quantity are dropped; negative quantities stay.
                sales = sales.Where(x => x.ProductQuantity != 0).ToArray();
            }

            // This filter always runs, so an empty FamiliesIds list removes every row.
            sales = sales.Where(sale => request.FamiliesIds.Any(family => sale.FamilyId == family)).ToArray();

            // The three sort checks are independent; if SortOrder matches none of them, rows keep
            // the order they had after filtering.
            if (request.SortOrder == Localize.Text(Res.WA.WA_PRODUCT_SALES_REPORT_ALPHABETICAL_ORDER_FILTER))
            {
                sales = sales.OrderBy(x => x.FamilyName).ThenBy(x => x.ProductName).ToArray();
            }
            if (request.SortOrder == Localize.Text(Res.WA.WA_PRODUCT_SALES_REPORT_UDS_FILTER))
            {
                // Families are ranked by total units, highest first, and rows within a family by
                // their own units; e.g. family A with 3 and 5 units (8) precedes family B with 6,
                // giving A5, A3, B6.
                sales = sales
                    .GroupBy(x => new { x.FamilyId, x.FamilyName })
                    .Select(group => new
                    {
                        FamilyQuantity = group.Sum(r => r.ProductQuantity),
                        Values = group
                    })
                    .OrderByDescending(x => x.FamilyQuantity)
                    .SelectMany(v => v.Values.OrderByDescending(x => x.ProductQuantity))
                    .ToArray();
            }
            if (request.SortOrder == Localize.Text(Res.WA.WA_PRODUCT_SALES_REPORT_AMOUNT_FILTER))
            {
                // Same grouping as the units sort, but ranked by gross amount at both family and
                // product level.
                sales = sales
                    .GroupBy(x => new { x.FamilyId, x.FamilyName })
                    .Select(group => new
                    {
                        FamilyGrossAmount = group.Sum(r => r.ProductGrossAmount),
                        Values = group
                    })
                    .OrderByDescending(x => x.FamilyGrossAmount)
                    .SelectMany(v => v.Values.OrderByDescending(x => x.ProductGrossAmount))
                    .ToArray();
            }
            report.Sales = sales;

            return report;
        }
    }
}

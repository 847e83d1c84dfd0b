/*
 * Handles a product margins by category report request by loading the product sales by category
 * report from the report service and then filtering and reordering its sales lines. Process passes
 * the request's date range, POS group ids and delivery note flag to the service. It then hands the
 * returned DTO to ApplyReportOptions, which swaps in the adjusted Sales array and returns that
 * same object in the response. The sort order is picked by comparing the request's SortOrder with
 * localized display texts.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Bus.Reporting.DTOs;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetProductMarginsByCategoryReportHandler : AutoCommitMessageHandler<GetProductMarginsByCategoryReportRequest>
    {
        private readonly IReportService service;

        public GetProductMarginsByCategoryReportHandler(IReportService service)
        {
            this.service = service;
        }

        /// <summary>
        /// The report instance put in the response is the DTO the service returned, with its Sales
        /// replaced by ApplyReportOptions.
        /// </summary>
        protected override AbstractMessage Process(GetProductMarginsByCategoryReportRequest request)
        {
            var reportDto = this.service.GetProductSalesByCategoryReport(request.From, request.To, request.PosGroupsIds, request.IncludeDeliveryNotes);
            
            return new GetProductMarginsByCategoryReportResponse()
            {
                Report = this.ApplyReportOptions(request, reportDto)
            };
        }

        /// <summary>
        /// Filtering runs before sorting, so category totals used for ordering are summed only over
        /// the lines that survive both filters.
        /// </summary>
        private ProductSalesByCategoryReportDTO ApplyReportOptions(GetProductMarginsByCategoryReportRequest request, ProductSalesByCategoryReportDTO report)
        {
            var sales = report.Sales;
            if (!request.IncludeNotSoldProducts)
            {
                // Only an exact zero quantity counts as not sold, so lines with negative
                // quantities are kept.
                sales = sales.Where(x => x.ProductQuantity != decimal.Zero).ToArray();
            }

            // Keeps only lines whose CategoryId is in CategoriesIds; an empty CategoriesIds leaves
            // no sales at all.
            sales = sales.Where(sale =>
                              request.CategoriesIds.Any(category => sale.CategoryId == category)
                              ).ToArray();

            #region Ordering

            // SortOrder must equal the text for the current localization, not a key; if it matches
            // none of the texts, the filtered lines keep the order the service gave them.
            if (request.SortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_ALPHABETICAL_ORDER_FILTER))
            {
                sales = sales.OrderBy(x => x.CategoryName).ThenBy(x => x.ProductName).ToArray();
            }
            if (request.SortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_UDS_FILTER))
            {
                // Categories are ordered by total quantity, and products by quantity within each
                // one. For example, category A with quantities 5 and 1 (total 6) comes before B
                // with a single 4, giving 5, 1, 4.
                sales = (from categoryGroup in sales.GroupBy(x => new { x.CategoryId, x.CategoryName })
                         select
                             new
                             {
                                 CategoryQuantity = categoryGroup.Sum(r => r.ProductQuantity),
                                 Values = categoryGroup
                             }
                         into v
                         orderby v.CategoryQuantity descending
                         from d in v.Values.OrderByDescending(x => x.ProductQuantity)
                         select d).ToArray();
            }

            if (request.SortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_AMOUNT_FILTER))
            {
                sales = (from categoryGroup in sales.GroupBy(x => new { x.CategoryId, x.CategoryName })
                         select
                             new
                             {
                                 CategoryGrossAmount = categoryGroup.Sum(r => r.ProductGrossAmount),
                                 Values = categoryGroup
                             }
                         into v
                         orderby v.CategoryGrossAmount descending
                         from d in v.Values.OrderByDescending(x => x.ProductGrossAmount)
                         select d).ToArray();
            }

            if (request.SortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_PROFIT_FILTER))
            {
                sales = (from categoryGroup in sales.GroupBy(x => new { x.CategoryId, x.CategoryName })
                         select
                             new
                             {
                                 // Profit is summed gross minus summed cost per category, and
                                 // products inside it are ordered by their own gross minus cost.
                                 CategoryProfitAmount = categoryGroup.Sum(r => r.ProductGrossAmount) - categoryGroup.Sum(r => r.ProductCostAmount),
                                 Values = categoryGroup
                             }
                         into v
                         orderby v.CategoryProfitAmount descending
                         from d in v.Values.OrderByDescending(x => x.ProductGrossAmount - x.ProductCostAmount)
                         select d).ToArray();
            }

            if (request.SortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_MARGINS_FILTER))
            {
                sales = (from categoryGroup in sales.GroupBy(x => new { x.CategoryId, x.CategoryName })
                         select
                             new
                             {
                                 // The category margin is computed once from the category's summed
                                 // gross and cost amounts, not averaged from its products'
                                 // margins.
                                 CategoryMargin = CALVILIO.POS.Common.Ordering.Math.Margin(categoryGroup.Sum(r => r.ProductGrossAmount), categoryGroup.Sum(r => r.ProductCostAmount)),
                                 Values = categoryGroup
                             }
                         into v
                         orderby v.CategoryMargin descending
                         from d in v.Values.OrderByDescending(x => CALVILIO.POS.Common.Ordering.Math.Margin(x.ProductGrossAmount, x.ProductCostAmount))
                         select d).ToArray();
            }
            #endregion

            // The incoming report object is changed in place, so the caller's DTO and the returned
            // one are the same.
            report.Sales = sales;


            return report;
        }
    }
}

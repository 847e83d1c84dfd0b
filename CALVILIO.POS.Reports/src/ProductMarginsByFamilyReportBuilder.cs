/*
 * Prepares a product margin report grouped by family. It drops unsold rows when asked to and keeps
 * only rows from the selected families. It then orders the rows by the chosen sort option and
 * supplies header, localized caption and sort parameters to the embedded report. The sort option
 * arrives as a localized display string. Both the parameter code and the data-source code compare
 * it against the same five texts, so the SortBy parameter and the actual row order stay in step.
 */
namespace CALVILIO.POS.Reports
{
    using Bus.Reporting.DTOs;
    using Common.Localization;
    using Microsoft.Reporting.WinForms;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Common.Ordering;

    public class ProductMarginsByFamilyReportBuilder : ReportBuilder<ProductSalesReportDTO>
    {
        /// <summary>
        /// Holds the localized caption of the chosen sort option, not a key. Text matching none of
        /// the five captions gives SortBy "Id" and leaves rows in their filtered order.
        /// </summary>
        private readonly string sortOrder;
        /// <summary>
        /// Lists the families to keep. A row survives only if its FamilyId appears here, so an
        /// empty array yields an empty data source.
        /// </summary>
        private readonly int[] familiesIds;
        private readonly bool includeSaleFormats;
        /// <summary>
        /// When false, rows whose ProductQuantity is zero are removed; rows with negative
        /// quantities still pass.
        /// </summary>
        private readonly bool includeNotSoldProducts;

        public ProductMarginsByFamilyReportBuilder(Func<Stream, string, Stream> localizeReport, string sortOrder, 
            int[] familiesIds, bool includeSaleFormats, bool includeNotSoldProducts)
            : base(localizeReport)
        {
            this.sortOrder = sortOrder;
            this.familiesIds = familiesIds;
            this.includeSaleFormats = includeSaleFormats;
            this.includeNotSoldProducts = includeNotSoldProducts;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "ProductMarginsByFamilyReport";
        }
        protected override IEnumerable<ReportParameter> GetParameters(ProductSalesReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            // The false argument hides the parameter from the viewer's prompt, and dates use the
            // current culture's short date pattern.
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);

            //Parametros para RDLC 
            yield return new ReportParameter("RPT_TOTAL_GROSS_AMOUNT", Localize.Text(Res.Doc.RPT_TOTAL_GROSS_AMOUNT), false);
            yield return new ReportParameter("RPT_TOTAL_COST_AMOUNT", Localize.Text(Res.Doc.RPT_TOTAL_COST_AMOUNT), false);
            yield return new ReportParameter("RPT_TOTAL_PROFIT_AMOUNT", Localize.Text(Res.Doc.RPT_TOTAL_PROFIT_AMOUNT), false);
            yield return new ReportParameter("RPT_MARGIN_PERCENTAGE", Localize.Text(Res.Doc.RPT_MARGIN_PERCENTAGE), false);
            // The flag is passed as the text "True" or "False".
            yield return new ReportParameter("ShowProductDetails", includeSaleFormats.ToString(),false);

            //Sort
            if (sortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_ALPHABETICAL_ORDER_FILTER))
            {
                yield return new ReportParameter("SortBy", "Name");
            }
            else if (sortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_UDS_FILTER))
            {
                yield return new ReportParameter("SortBy", "Quantity");
            }
            else if (sortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_AMOUNT_FILTER))
            {
                yield return new ReportParameter("SortBy", "Amount");
            }
            else if (sortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_PROFIT_FILTER))
            {
                yield return new ReportParameter("SortBy", "Profit");
            }
            else if (sortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_MARGINS_FILTER))
            {
                yield return new ReportParameter("SortBy", "Margin");
            }
            else
            {
                yield return new ReportParameter("SortBy", "Id");
            }
        }

        /// <summary>
        /// Filters first, so totals used for ranking cover only kept rows, and every sort step
        /// replaces sales with a materialized array.
        /// </summary>
        protected override IEnumerable<ReportDataSource> GetDataSources(ProductSalesReportDTO report)
        {
            var sales = report.Sales;

            if (!includeNotSoldProducts)
            {
                sales = sales.Where(x => x.ProductQuantity != 0).ToArray();
            }

            // Any over familiesIds is a linear membership test per row.
            sales = sales.Where(sale => familiesIds.Any(family => sale.FamilyId == family)).ToArray();

            if (sortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_ALPHABETICAL_ORDER_FILTER))
            {
                sales = sales.OrderBy(x => x.FamilyName).ThenBy(x => x.ProductName).ToArray();
            }
            if (sortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_UDS_FILTER))
            {
                // Ranks families by summed quantity, then products inside each family by their own
                // quantity, and SelectMany flattens the groups back into rows. Example: family A
                // with 5 and 1 units (total 6) and family B with 4 units gives A5, A1, B4. The key
                // includes FamilyName, so one id under two names forms two groups. Equal totals
                // keep first-appearance order because OrderByDescending is stable.
                sales =
                    sales.GroupBy(x => new { x.FamilyId, x.FamilyName })
                         .Select(group => new { FamilyQuantity = group.Sum(r => r.ProductQuantity), group })
                         .OrderByDescending(x => x.FamilyQuantity)
                         .SelectMany(v => v.group.OrderByDescending(x => x.ProductQuantity)).ToArray();
            }
            if (sortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_AMOUNT_FILTER))
            {
                // Uses the same two-level ranking, with ProductGrossAmount summed per family.
                sales =
                    sales.GroupBy(x => new { x.FamilyId, x.FamilyName })
                         .Select(group => new { FamilyGrossAmount = group.Sum(r => r.ProductGrossAmount), group })
                         .OrderByDescending(x => x.FamilyGrossAmount)
                         .SelectMany(v => v.group.OrderByDescending(x => x.ProductGrossAmount)).ToArray();
            }
            if (sortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_PROFIT_FILTER))
            {
                // Family profit is total gross minus total cost, and products are ranked by their
                // own gross minus cost; for example, gross 10 and cost 6 gives 4.
                sales =
                    sales.GroupBy(x => new { x.FamilyId, x.FamilyName })
                         .Select(
                            group =>
                            new { FamilyProfitAmount = group.Sum(r => r.ProductGrossAmount) - group.Sum(r => r.ProductCostAmount), group })
                         .OrderByDescending(x => x.FamilyProfitAmount)
                         .SelectMany(v => v.group.OrderByDescending(x => x.ProductGrossAmount - x.ProductCostAmount))
                         .ToArray();
            }
            if (sortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_MARGINS_FILTER))
            {
                // Family margin is computed by Math.Margin over the family's summed gross and
                // cost, not from the products' individual margins.
                sales =
                    sales.GroupBy(x => new { x.FamilyId, x.FamilyName })
                         .Select(
                            group =>
                            new
                                {
                                    FamilyMargin =
                                Common.Ordering.Math.Margin(group.Sum(r => r.ProductGrossAmount), group.Sum(r => r.ProductCostAmount)),
                                    group
                                })
                         .OrderByDescending(x => x.FamilyMargin)
                         .SelectMany(v => v.group.OrderByDescending(x => Common.Ordering.Math.Margin(x.ProductGrossAmount, x.ProductCostAmount)))
                         .ToArray();
            }

            // The dataset name ProductSalesDTO must match the name the embedded report binds to.
            yield return new ReportDataSource("ProductSalesDTO", sales);
        }
    }
}

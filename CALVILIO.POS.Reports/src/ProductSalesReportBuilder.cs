/*
 * Builds the product sales report, whose parameters carry company details, the date range,
 * localized labels, a detail flag and a SortBy key. Its single data source holds the sales,
 * filtered and ordered by the same options. The sort option is the localized display text of a
 * filter choice, compared with Localize.Text in both GetParameters and GetDataSources, so the
 * SortBy key and the row order come from the same match. Filtering by sold quantity and by family
 * runs before any sorting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    public class ProductSalesReportBuilder : ReportBuilder<ProductSalesReportDTO>
    {
        /// <summary>
        /// Holds the localized text of the chosen sort option, not a key. Text matching none of the
        /// three filter labels, null included, sends SortBy "Id" and leaves rows in input order.
        /// </summary>
        private readonly string sortOrder;
        /// <summary>
        /// Only sales whose FamilyId appears here reach the report, so an empty array yields no
        /// rows.
        /// </summary>
        private readonly int[] familiesIds;
        private readonly bool showSaleFormats;
        private readonly bool includeNotSoldProducts;

        public ProductSalesReportBuilder(Func<Stream, string, Stream> localizeReport, string sortOrder, int[] familiesIds, bool showSaleFormats, bool includeNotSoldProducts) : base(localizeReport)
        {
            this.sortOrder = sortOrder;
            this.familiesIds = familiesIds;
            this.showSaleFormats = showSaleFormats;
            this.includeNotSoldProducts = includeNotSoldProducts;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "ProductSalesReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(ProductSalesReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);

            yield return new ReportParameter("RPT_UNITS_S", Localize.Text(Doc.RPT_UNITS_S));
            yield return new ReportParameter("RPT_GROSS_AMOUNT_SALES_S", Localize.Text(Doc.RPT_GROSS_AMOUNT_SALES_S));
            yield return new ReportParameter("RPT_NET_AMOUNT_SALES_S", Localize.Text(Doc.RPT_NET_AMOUNT_SALES_S));
            yield return new ReportParameter("RPT_SALES_BY_FAMILY", Localize.Text(Doc.RPT_AMOUNT));
            yield return new ReportParameter("RPT_TOTAL_GROSS_AMOUNT", Localize.Text(Doc.RPT_TOTAL_GROSS_AMOUNT));
            yield return new ReportParameter("RPT_TOTAL_NET_AMOUNT", Localize.Text(Doc.RPT_TOTAL_NET_AMOUNT));
            yield return new ReportParameter("RPT_TOTAL_QUANTITY", Localize.Text(Doc.RPT_TOTAL_QUANTITY));
            yield return new ReportParameter("ShowProductDetails", showSaleFormats.ToString(), false);
            yield return new ReportParameter("RPT_TOTAL_CUOTA_AMOUNT", Localize.Text(Doc.RPT_TOTAL_CUOTA));

            // Each label is localized when the parameters are enumerated, so sortOrder must come
            // from the same culture to match.
            if (sortOrder == Localize.Text(WA.WA_PRODUCT_SALES_REPORT_ALPHABETICAL_ORDER_FILTER))
            {
                yield return new ReportParameter("SortBy", "Name");
            }
            else if (sortOrder == Localize.Text(WA.WA_PRODUCT_SALES_REPORT_UDS_FILTER))
            {
                yield return new ReportParameter("SortBy", "Quantity");
            }
            else if (sortOrder == Localize.Text(WA.WA_PRODUCT_SALES_REPORT_AMOUNT_FILTER))
            {
                yield return new ReportParameter("SortBy", "Amount");
            }
            else
            {
                yield return new ReportParameter("SortBy", "Id");
            }
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(ProductSalesReportDTO report)
        {
            var productSalesDTOs = report.Sales;

            if (!includeNotSoldProducts)
            {
                // Only rows with a quantity of exactly zero are dropped, and negative quantities
                // stay.
                productSalesDTOs = productSalesDTOs.Where(x => x.ProductQuantity != 0).ToArray();
            }

            // Runs after the zero filter and before sorting, so the family totals below cover only
            // the selected families.
            productSalesDTOs = productSalesDTOs.Where(sale => familiesIds.Any(family => sale.FamilyId == family)).ToArray();

            if (sortOrder == Localize.Text(WA.WA_PRODUCT_SALES_REPORT_ALPHABETICAL_ORDER_FILTER))
            {
                productSalesDTOs = productSalesDTOs.OrderBy(x => x.FamilyName)
                    .ThenBy(x => x.ProductName).ToArray();
            }

            // Families are ranked by summed quantity, highest first, and each family's products
            // follow by their own quantity. For example, family A with 5 and 1 units (6) and
            // family B with 4 and 4 (8) yield B's two rows, then A's 5, then A's 1.
            // OrderByDescending is stable, so ties keep their prior order.
            if (sortOrder == Localize.Text(WA.WA_PRODUCT_SALES_REPORT_UDS_FILTER))
            {
                // The key pairs FamilyId with FamilyName, so rows sharing an id but carrying
                // different names form separate groups.
                productSalesDTOs = productSalesDTOs.GroupBy(x => new { x.FamilyId, x.FamilyName })
                    .Select(group => new { FamilyQuantity = group.Sum(r => r.ProductQuantity), group })
                    .OrderByDescending(x => x.FamilyQuantity)
                    .SelectMany(v => v.group.OrderByDescending(x => x.ProductQuantity))
                    .ToArray();
            }

            // Uses the same grouping as the quantity order, ranked by summed and per-product gross
            // amount instead of units.
            if (sortOrder == Localize.Text(WA.WA_PRODUCT_SALES_REPORT_AMOUNT_FILTER))
            {
                productSalesDTOs = productSalesDTOs.GroupBy(x => new { x.FamilyId, x.FamilyName })
                    .Select(group => new { FamilyGrossAmount = group.Sum(r => r.ProductGrossAmount), group })
                    .OrderByDescending(x => x.FamilyGrossAmount)
                    .SelectMany(v => v.group.OrderByDescending(x => x.ProductGrossAmount))
                    .ToArray();
            }

            // "ProductSalesDTO" must match the dataset name in the embedded report definition.
            yield return new ReportDataSource("ProductSalesDTO", productSalesDTOs);
        }
    }
}

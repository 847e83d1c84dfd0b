/*
 * Builds the parameters and rows for a sales-by-category report from a list of product sales rows.
 * The sort option arrives as the localized label the user picked, and both overrides compare it
 * against the same three localized labels. GetParameters turns the label into a SortBy key for the
 * report definition, and GetDataSources reorders the rows to match. Rows are first filtered by
 * quantity and by the allowed categories, then sorted. Text that matches no label falls back to
 * SortBy Id, and the rows keep their incoming order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    /// <summary>
    /// Builds a product sales by category report.
    /// </summary>
    public class ProductSalesByCategoryReportBuilder : ReportBuilder<ProductSalesByCategoryReportDTO>
    {
        private readonly bool includeSaleFormats;
        private readonly string sortOrder;
        private readonly bool includeNotSoldProducts;
        private readonly IEnumerable<IProductGroupDTO> categories;

        /// <summary>
        /// sortOrder is display text, not a key. It must equal what Localize.Text returns for one
        /// of the three labels, or the report falls back to Id ordering.
        /// </summary>
        public ProductSalesByCategoryReportBuilder(Func<Stream, string, Stream> localizeReport, IEnumerable<IProductGroupDTO> categories, bool includeNotSoldProducts, bool includeSaleFormats, String sortOrder)
            : base(localizeReport)
        {
            this.categories = categories;
            this.includeNotSoldProducts = includeNotSoldProducts;
            this.includeSaleFormats = includeSaleFormats;
            this.sortOrder = sortOrder;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "ProductSalesByCategoryReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(ProductSalesByCategoryReportDTO report)
        {
            // These two parameters use the constructor overload without a visibility flag, unlike
            // the hidden ones that follow.
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            yield return new ReportParameter("RPT_UNITS_S", Localize.Text(Res.Doc.RPT_UNITS_S), false);
            yield return new ReportParameter("RPT_GROSS_AMOUNT_SALES_S", Localize.Text(Res.Doc.RPT_GROSS_AMOUNT_SALES_S), false);
            yield return new ReportParameter("RPT_NET_AMOUNT_SALES_S", Localize.Text(Res.Doc.RPT_NET_AMOUNT_SALES_S), false);
            yield return new ReportParameter("RPT_TOTAL_GROSS_AMOUNT", Localize.Text(Res.Doc.RPT_TOTAL_GROSS_AMOUNT), false);
            yield return new ReportParameter("RPT_TOTAL_NET_AMOUNT", Localize.Text(Res.Doc.RPT_TOTAL_NET_AMOUNT), false);
            yield return new ReportParameter("RPT_TOTAL_QUANTITY", Localize.Text(Res.Doc.RPT_TOTAL_QUANTITY), false);
            yield return new ReportParameter("ShowProductDetails", includeSaleFormats.ToString(), false);

            // Maps the localized label to a fixed key. A null or unrecognised sortOrder gets Id.
            if (sortOrder == Localize.Text(Res.WA.WA_PRODUCT_SALES_BY_CATEGORY_REPORT_ALPHABETICAL_ORDER_FILTER))
            {
                yield return new ReportParameter("SortBy", "Name");
            }
            else if (sortOrder == Localize.Text(Res.WA.WA_PRODUCT_SALES_BY_CATEGORY_REPORT_UDS_FILTER))
            {
                yield return new ReportParameter("SortBy", "Quantity");
            }
            else if (sortOrder == Localize.Text(Res.WA.WA_PRODUCT_SALES_BY_CATEGORY_REPORT_AMOUNT_FILTER))
            {
                yield return new ReportParameter("SortBy", "Amount");
            }
            else
            {
                yield return new ReportParameter("SortBy", "Id");
            }
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(ProductSalesByCategoryReportDTO report)
        {
            var sales = report.Sales;

            // Only rows with a quantity of exactly zero are removed; rows with a negative
            // ProductQuantity stay.
            if (!includeNotSoldProducts)
            {
                sales = sales.Where(x => x.ProductQuantity != 0).ToArray();
            }

            // Keeps rows whose CategoryId matches some selected category, so an empty selection
            // leaves no rows.
            sales = sales
                .Where(sale => categories.Any(cat => sale.CategoryId == cat.Id))
                .ToArray();

            // Sorting by category name first keeps each category's products together, with the
            // products in alphabetical order inside each category.
            if (sortOrder == Localize.Text(Res.WA.WA_PRODUCT_SALES_BY_CATEGORY_REPORT_ALPHABETICAL_ORDER_FILTER))
            {
                sales = sales.OrderBy(x => x.CategoryName).ThenBy(x => x.ProductName).ToArray();
            }
            // Categories are ranked by their total quantity, then products by quantity inside each
            // category. Example: category A has products of 5 and 1 units (total 6) and category B
            // has one product of 4 units. The result is A5, A1, B4, even though B's product
            // outsells A's second product.
            if (sortOrder == Localize.Text(Res.WA.WA_PRODUCT_SALES_BY_CATEGORY_REPORT_UDS_FILTER))
            {
                sales = sales
                    .GroupBy(x => new { x.CategoryId, x.CategoryName })
                    .Select(group => new
                    {
                        FamilyQuantity = group.Sum(r => r.ProductQuantity),
                        Values = group
                    })
                    .OrderByDescending(x => x.FamilyQuantity)
                    .SelectMany(v => v.Values.OrderByDescending(x => x.ProductQuantity))
                    .ToArray();
            }
            // Uses the same ranking as the quantity option, with ProductGrossAmount used both for
            // the category total and for the products inside each category.
            if (sortOrder == Localize.Text(Res.WA.WA_PRODUCT_SALES_BY_CATEGORY_REPORT_AMOUNT_FILTER))
            {
                sales = sales
                    .GroupBy(x => new { x.CategoryId, x.CategoryName })
                    .Select(group => new
                    {
                        FamilyGrossAmount = group.Sum(r => r.ProductGrossAmount),
                        Values = group
                    })
                    .OrderByDescending(x => x.FamilyGrossAmount)
                    .SelectMany(v => v.Values.OrderByDescending(x => x.ProductGrossAmount))
                    .ToArray();
            }

            yield return new ReportDataSource("ProductSalesByCategoryDTO", sales);
        }
    }
}

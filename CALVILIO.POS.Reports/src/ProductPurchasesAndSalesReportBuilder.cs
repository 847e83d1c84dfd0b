/*
 * Produces the rows for a purchases-and-sales report by filtering them in stages: first by the
 * chosen families, then by the chosen categories, then optionally dropping rows with no movement.
 * Company identity, the date range and a localized net-amount caption go out as hidden report
 * parameters. The size-and-colour flag goes out as the text True or False. Both overrides are
 * iterators, so the filtering only runs when their results are enumerated.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using Microsoft.Reporting.WinForms;
using System;

namespace CALVILIO.POS.Reports
{
    /// <summary>
    /// Builds a product purchases and sales report.
    /// </summary>
    public partial class ProductPurchasesAndSalesReportBuilder : ReportBuilder<ProductPurchasesAndSalesReportDTO>
    {
        private readonly IEnumerable<IProductGroupDTO> families;
        private readonly IEnumerable<IProductGroupDTO> categories;
        private readonly bool includePurchasesAndSalesOnly;
        private readonly bool includeSizeAndColor;

        /// <summary>
        /// The families list works as an allow-list. A row whose FamilyId matches no entry is
        /// dropped, so an empty families list gives an empty report.
        /// </summary>
        public ProductPurchasesAndSalesReportBuilder(Func<Stream, string, Stream> localizeReport, IEnumerable<IProductGroupDTO> families, IEnumerable<IProductGroupDTO> categories, bool includePurchasesAndSalesOnly, bool includeSizeAndColor)
            : base(localizeReport)
        {
            this.families = families;
            this.categories = categories;
            this.includePurchasesAndSalesOnly = includePurchasesAndSalesOnly;
            this.includeSizeAndColor = includeSizeAndColor;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "ProductPurchasesAndSalesReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(ProductPurchasesAndSalesReportDTO report)
        {
            yield return new ReportParameter("BusinessName", report.BusinessName, false);
            yield return new ReportParameter("Cif", report.Cif, false);
            yield return new ReportParameter("FiscalName", report.FiscalName, false);
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            yield return new ReportParameter("RPT_NET_AMOUNT", Localize.Text(Res.Doc.RPT_NET_AMOUNT), false);
            yield return new ReportParameter("IncludeSizeAndColor", includeSizeAndColor.ToString(), false);
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(ProductPurchasesAndSalesReportDTO report)
        {
            var sales = report.PurchasesAndSales
                .Where(sale => families.Any(family => sale.FamilyId == family.Id))
                .ToArray();

            // The category ids are materialized once here, so the per-row check below does not
            // re-project the category list for every row.
            var categoryIds = categories.Select(x => x.Id).ToArray();

            sales = sales
                .Where(x => IsCategorySelected(x.CategoryIds, categoryIds))
                .ToArray();

            // A null unit count counts as no movement. A row with PurchasedUnits null and
            // SoldUnits 3 is kept. A row with PurchasedUnits 0 and SoldUnits null is dropped.
            if (includePurchasesAndSalesOnly)
            {
                sales = sales
                    .Where(x => (x.PurchasedUnits.HasValue && x.PurchasedUnits.Value > 0) ||
                        (x.SoldUnits.HasValue && x.SoldUnits.Value > 0))
                    .ToArray();
            }

            yield return new ReportDataSource("ProductPurchasesAndSalesDTO", sales);
        }
    }
}

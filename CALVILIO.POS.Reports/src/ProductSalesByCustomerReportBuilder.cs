/*
 * Builds a sales-by-customer report, optionally narrowed to customers whose CIF or fiscal name
 * contains a search text. Header values and localized captions go out as report parameters. The
 * row filter runs lazily when the data sources are enumerated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Localization;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    /// <summary>
    /// Builds a product sales by customer report.
    /// </summary>
    public class ProductSalesByCustomerReportBuilder : ReportBuilder<ProductSalesByCustomerReportDTO>
    {
        private readonly string customerFilterText;
        private readonly bool includeSaleFormats;

        /// <summary>
        /// customerFilterText is trimmed and lowercased when the data source is built, so it must
        /// not be null. An empty or whitespace-only text keeps every row.
        /// </summary>
        public ProductSalesByCustomerReportBuilder(Func<Stream, string, Stream> localizeReport, string customerFilterText, bool includeSaleFormats)
            : base(localizeReport)
        {
            this.customerFilterText = customerFilterText;
            this.includeSaleFormats = includeSaleFormats;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "ProductSalesByCustomerReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(ProductSalesByCustomerReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            yield return new ReportParameter("RPT_CIF", Localize.Text(Res.Doc.RPT_CIF), false);
            yield return new ReportParameter("RPT_SURCHAGE_NOT_INCLUDED", Localize.Text(Res.Doc.RPT_SURCHAGE_NOT_INCLUDED), false);
            yield return new ReportParameter("ShowProductDetails", includeSaleFormats.ToString(), false);
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(ProductSalesByCustomerReportDTO report)
        {
            var sales = report.Sales;
            // Trimming first lets a whitespace-only entry count as no filter. Lowercasing both
            // sides makes the match case-insensitive, so "  North " matches a fiscal name of
            // "NORTH TRADING".
            var filter = customerFilterText.Trim().ToLowerInvariant();

            if (!string.IsNullOrEmpty(filter))
            {
                // This is a substring match on either field. The filter "b12" keeps a row with CIF
                // "B1234" even if the fiscal name does not contain it.
                sales = report
                    .Sales
                    .Where(x =>
                        x.CustomerCif.ToLowerInvariant().Contains(filter) ||
                        x.CustomerFiscalName.ToLowerInvariant().Contains(filter))
                    .ToArray();
            }

            yield return new ReportDataSource("ProductSalesByCustomerDTO", sales);
        }
    }
}

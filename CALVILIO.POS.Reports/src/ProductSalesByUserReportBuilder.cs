/*
 * Supplies the product-sales-by-user report to the ReportBuilder base. It provides the embedded
 * report name, the company and date-range parameters, two localized labels and a flag for product
 * detail rows. The DTO's sales become the single data source unfiltered and unsorted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    public class ProductSalesByUserReportBuilder : ReportBuilder<ProductSalesByUserReportDTO>
    {
        private readonly bool showSaleFormats;

        public ProductSalesByUserReportBuilder(Func<Stream, string, Stream> localizeReport, bool showSaleFormats) : base(localizeReport)
        {
            this.showSaleFormats = showSaleFormats;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "ProductSalesByUserReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(ProductSalesByUserReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);

            yield return new ReportParameter("RPT_CIF", Localize.Text(Doc.RPT_CIF));
            yield return new ReportParameter("RPT_SURCHAGE_NOT_INCLUDED", Localize.Text(Doc.RPT_SURCHAGE_NOT_INCLUDED));
            // bool.ToString sends "True" or "False" to the report, and unlike the From and To
            // parameters this one is not marked hidden.
            yield return new ReportParameter("ShowProductDetails", showSaleFormats.ToString());
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(ProductSalesByUserReportDTO report)
        {
            // The name "ProductSalesByUser" must match the dataset name in the embedded report
            // definition for the viewer to bind these rows.
            yield return new ReportDataSource("ProductSalesByUser", report.Sales);
        }
    }
}

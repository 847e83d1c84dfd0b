/*
 * Passes the sales-by-offer rows through to the report unchanged. It adds company header text, the
 * date range, two localized captions and the sale-formats flag as parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    /// <summary>
    /// Builds a product sales by offer report.
    /// </summary>
    public class ProductSalesByOfferReportBuilder : ReportBuilder<ProductSalesByOfferReportDTO>
    {
        private readonly bool includeSaleFormats;

        /// <summary>
        /// includeSaleFormats is the only option. It reaches the report solely as the
        /// ShowProductDetails parameter, so it never changes which rows are passed.
        /// </summary>
        public ProductSalesByOfferReportBuilder(Func<Stream, string, Stream> localizeReport, bool includeSaleFormats)
            : base(localizeReport)
        {
            this.includeSaleFormats = includeSaleFormats;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "ProductSalesByOfferReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(ProductSalesByOfferReportDTO report)
        {
            // CompanyDescription and CompanyDetails use the overload without a visibility flag;
            // the remaining parameters are passed hidden.
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            yield return new ReportParameter("RPT_CIF", Localize.Text(Res.Doc.RPT_CIF), false);
            yield return new ReportParameter("RPT_SURCHAGE_NOT_INCLUDED", Localize.Text(Res.Doc.RPT_SURCHAGE_NOT_INCLUDED), false);
            yield return new ReportParameter("ShowProductDetails", includeSaleFormats.ToString(), false);
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(ProductSalesByOfferReportDTO report)
        {
            // The data source name must match the dataset name in the embedded report definition.
            // Unlike the other builders here, this name has no DTO suffix.
            yield return new ReportDataSource("ProductSalesByOffer", report.Sales);
        }
    }
}

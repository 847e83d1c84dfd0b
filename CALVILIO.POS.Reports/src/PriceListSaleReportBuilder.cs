/*
 * Prepares the price list sales report: header, hidden date range, four translated captions, a
 * product detail flag and the price list sales rows. The flag is fixed when the builder is created
 * and reaches the report as the ShowProductDetails parameter. The DTO is read only when the
 * iterator methods are enumerated.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Reports
{
    public class PriceListSaleReportBuilder : ReportBuilder<PriceListSalesReportDTO>
    {
        /// <summary>
        /// Captured in the constructor and sent as "True" or "False".
        /// </summary>
        private readonly bool showSaleFormats;

        public PriceListSaleReportBuilder(Func<Stream, string, Stream> localizeReport, bool showSaleFormats) : base(localizeReport)
        {
            this.showSaleFormats = showSaleFormats;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "PriceListSalesReport";
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportParameter> GetParameters(PriceListSalesReportDTO report)
        {
            yield return new Microsoft.Reporting.WinForms.ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("CompanyDetails", report.CompanyDetails);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("To", report.To.ToShortDateString(), false);
            // These captions use the two-argument constructor and so stay visible, unlike the
            // hidden dates and flag.
            yield return new Microsoft.Reporting.WinForms.ReportParameter("RPT_NUMBER_OF_TICKETS", Localize.Text(Res.Doc.RPT_NUMBER_OF_TICKETS));
            yield return new Microsoft.Reporting.WinForms.ReportParameter("RPT_NUMBER_OF_INVOICES", Localize.Text(Res.Doc.RPT_NUMBER_OF_INVOICES));
            yield return new Microsoft.Reporting.WinForms.ReportParameter("RPT_GROSS_AMOUNT_SALES_S", Localize.Text(Res.Doc.RPT_GROSS_AMOUNT_SALES_S));
            yield return new Microsoft.Reporting.WinForms.ReportParameter("RPT_NET_AMOUNT_SALES_S", Localize.Text(Res.Doc.RPT_NET_AMOUNT_SALES_S));
            yield return new Microsoft.Reporting.WinForms.ReportParameter("ShowProductDetails", showSaleFormats.ToString(), false);
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportDataSource> GetDataSources(PriceListSalesReportDTO report)
        {
            // Rows go to the report unfiltered under the data set name PriceListSalesDTO, which
            // must match the report definition.
            yield return new Microsoft.Reporting.WinForms.ReportDataSource("PriceListSalesDTO", report.Sales);
        }
    }
}

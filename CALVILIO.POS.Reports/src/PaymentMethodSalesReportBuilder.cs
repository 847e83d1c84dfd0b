/*
 * Provides the payment method sales report with the company header, a hidden date range, one
 * translated net amount caption and the payment method sales rows as its single data set. The
 * constructor only forwards localizeReport to the base ReportBuilder.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Reports
{
    public class PaymentMethodSalesReportBuilder : ReportBuilder<PaymentMethodSalesReportDTO>
    {
        public PaymentMethodSalesReportBuilder(Func<Stream, string, Stream> localizeReport) : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "PaymentMethodSalesReport";
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportParameter> GetParameters(PaymentMethodSalesReportDTO report)
        {
            yield return new Microsoft.Reporting.WinForms.ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("CompanyDetails", report.CompanyDetails);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("To", report.To.ToShortDateString(), false);
            // Passing false keeps the caption out of the parameter prompt while the layout can
            // still display it.
            yield return new Microsoft.Reporting.WinForms.ReportParameter("RPT_NET_AMOUNT_SALES", Localize.Text(Res.Doc.RPT_NET_AMOUNT_SALES), false);
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportDataSource> GetDataSources(PaymentMethodSalesReportDTO report)
        {
            // The data source name must match the report's data set name.
            yield return new Microsoft.Reporting.WinForms.ReportDataSource("PaymentMethodSalesDTO", report.Sales);
        }
    }
}

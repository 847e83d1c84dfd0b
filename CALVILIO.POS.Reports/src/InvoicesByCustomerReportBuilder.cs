/*
 * Produces the invoices-by-customer report, narrowing its invoice rows by a free-text customer
 * filter before handing them over as the only data set. The filter text and a surcharge flag are
 * set at construction. The flag becomes a hidden report parameter, and the filter is applied when
 * GetDataSources is enumerated.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Common.Localization;
using System.Linq;

namespace CALVILIO.POS.Reports
{
    public class InvoicesByCustomerReportBuilder : ReportBuilder<InvoicesByCustomerReportDTO>
    {
        private readonly string customerFilterText;
        private readonly bool showSurcharge;

        public InvoicesByCustomerReportBuilder(Func<Stream, string, Stream> localizeReport, string customerFilterText, bool showSurcharge) : base(localizeReport)
        {
            this.customerFilterText = customerFilterText;
            this.showSurcharge = showSurcharge;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "InvoicesByCustomerReport";
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportParameter> GetParameters(InvoicesByCustomerReportDTO report)
        {
            yield return new Microsoft.Reporting.WinForms.ReportParameter("ShowSurcharge", showSurcharge.ToString(), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("CompanyDetails", report.CompanyDetails);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("To", report.To.ToShortDateString(), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("RPT_CIF", Localize.Text(Res.Doc.RPT_CIF), false);
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportDataSource> GetDataSources(InvoicesByCustomerReportDTO report)
        {
            var invoices = report.Invoices;
            // The filter is trimmed and lower-cased once. A whitespace-only value becomes empty
            // and leaves every invoice in place, and a null value throws when the sequence is
            // enumerated.
            var filter = customerFilterText.Trim().ToLowerInvariant();
            if (!string.IsNullOrEmpty(filter))
            {
                // This is a case-insensitive substring match on either CIF or name: the filter "
                // Acme " becomes "acme" and keeps a row named "ACME Foods" or one whose CIF
                // contains "acme". ToArray materializes the result.
                invoices = report.Invoices.Where(x =>
                    x.CustomerCif.ToLowerInvariant().Contains(filter)
                    || x.CustomerName.ToLowerInvariant().Contains(filter)).ToArray();
            }

            yield return new Microsoft.Reporting.WinForms.ReportDataSource("InvoiceByCustomerDTO", invoices);
        }
    }
}

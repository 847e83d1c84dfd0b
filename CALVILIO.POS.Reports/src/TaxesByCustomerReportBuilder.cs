/*
 * Feeds the taxes-by-customer report, narrowing its rows by two settings fixed at construction: a
 * free-text customer filter and whether basic invoices are kept. Parameters are plain header
 * fields; all filtering happens in GetDataSources, before the rows are materialized.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Documents;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    public class TaxesByCustomerReportBuilder : ReportBuilder<TaxesByCustomerReportDTO>
    {
        private readonly string customerFilterText;

        private readonly bool includeBasicInvoices;

        public TaxesByCustomerReportBuilder(
            Func<Stream, string, Stream> localizeReport, string customerFilterText, bool includeBasicInvoices)
            : base(localizeReport)
        {
            this.customerFilterText = customerFilterText;
            this.includeBasicInvoices = includeBasicInvoices;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "TaxesByCustomerReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(TaxesByCustomerReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            yield return new ReportParameter("RPT_CIF", Localize.Text(Res.Doc.RPT_CIF), false);
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(TaxesByCustomerReportDTO report)
        {
            IEnumerable<TaxByCustomerDTO> taxes = report.Taxes;
            // The filter text must not be null. It is trimmed and lowercased, so for example " B12
            // " becomes "b12" and matches a CIF of "B1234".
            var filter = this.customerFilterText.Trim().ToLowerInvariant();

            // Empty or whitespace-only text leaves the rows unfiltered.
            if (!string.IsNullOrEmpty(filter)) 
            {
                // Case-insensitive substring match on either the CIF or the fiscal name.
                taxes = taxes.Where(
                    x => x.CustomerCif.ToLowerInvariant().Contains(filter)
                    || x.CustomerFiscalName.ToLowerInvariant().Contains(filter));
            }

            if (!this.includeBasicInvoices)
            {
                // Rows whose DocumentType reports IsBasic are dropped. Both filters stack, and
                // ToArray below evaluates them once.
                taxes = taxes.Where(x => !x.DocumentType.IsBasic());
            }

            yield return new ReportDataSource("TaxByCustomerDTO", taxes.ToArray());
        }
    }
}

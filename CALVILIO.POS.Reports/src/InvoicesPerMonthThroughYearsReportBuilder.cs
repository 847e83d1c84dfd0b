/*
 * Fills the invoices-per-month-through-years report with the company header, the date range, four
 * translated captions and one data set of monthly invoice figures. Both overrides are iterators,
 * so the DTO and Localize.Text are read only when the sequences are enumerated.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Reports
{
    public class InvoicesPerMonthThroughYearsReportBuilder : ReportBuilder<InvoicesPerMonthThroughYearsReportDTO>
    {
        public InvoicesPerMonthThroughYearsReportBuilder(Func<Stream, string, Stream> localizeReport) : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "InvoicesPerMonthThroughYearsReport";
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportParameter> GetParameters(InvoicesPerMonthThroughYearsReportDTO report)
        {
            yield return new Microsoft.Reporting.WinForms.ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("CompanyDetails", report.CompanyDetails);
            // From and To are hidden and formatted in the current culture's short date pattern.
            yield return new Microsoft.Reporting.WinForms.ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("To", report.To.ToShortDateString(), false);
            // These caption parameters use the two-argument constructor, so unlike the captions in
            // the other builders they remain visible parameters.
            yield return new Microsoft.Reporting.WinForms.ReportParameter("RPT_INVOICES_PER_MONTH_TOTAL_SALES_LAST_YEAR", Localize.Text(Res.Doc.RPT_INVOICES_PER_MONTH_TOTAL_SALES_LAST_YEAR));
            yield return new Microsoft.Reporting.WinForms.ReportParameter("RPT_INVOICES_PER_MONTH_TOTAL_SALES", Localize.Text(Res.Doc.RPT_INVOICES_PER_MONTH_TOTAL_SALES));
            yield return new Microsoft.Reporting.WinForms.ReportParameter("RPT_INVOICES_PER_MONTH_INVOICES_LAST_YEAR", Localize.Text(Res.Doc.RPT_INVOICES_PER_MONTH_INVOICES_LAST_YEAR));
            yield return new Microsoft.Reporting.WinForms.ReportParameter("RPT_INVOICES_PER_MONTH_INVOICES", Localize.Text(Res.Doc.RPT_INVOICES_PER_MONTH_INVOICES));
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportDataSource> GetDataSources(InvoicesPerMonthThroughYearsReportDTO report)
        {
            // The data source name must match the data set name in the report definition for the
            // rows to bind.
            yield return new Microsoft.Reporting.WinForms.ReportDataSource("InvoicesPerMonthThroughYears", report.InvoicesPerMonth);
        }
    }
}

/*
 * Supplies the major group sales report with header values, a hidden date range, a ShowList flag
 * and the group sales rows. No text is localized here, and the only input besides the DTO is the
 * flag fixed at construction.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using System;
using System.Collections.Generic;
using System.IO;

namespace CALVILIO.POS.Reports
{
    public class MajorGroupSalesReportBuilder : ReportBuilder<MajorGroupSalesReportDTO>
    {
        /// <summary>
        /// Set once per builder and passed as "True" or "False" in the ShowList parameter.
        /// </summary>
        private readonly bool showList;

        public MajorGroupSalesReportBuilder(Func<Stream, string, Stream> localizeReport, bool showList) : base(localizeReport)
        {
            this.showList = showList;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "MajorGroupSalesReport";
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportParameter> GetParameters(MajorGroupSalesReportDTO report)
        {
            yield return new Microsoft.Reporting.WinForms.ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("CompanyDetails", report.CompanyDetails);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("To", report.To.ToShortDateString(), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("ShowList", showList.ToString(), false);
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportDataSource> GetDataSources(MajorGroupSalesReportDTO report)
        {
            // Rows are passed as the DTO holds them, with no filtering or sorting here.
            yield return new Microsoft.Reporting.WinForms.ReportDataSource("MajorGroupSalesDTO", report.Sales);
        }
    }
}

/*
 * Describes the workplace sales report for the shared report builder. It adds one
 * construction-time switch, which is forwarded to the report as a hidden parameter alongside the
 * company header and date range. The sales collection is the only data source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Bus.Reporting.DTOs;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    public class WorkplaceSalesReportBuilder : ReportBuilder<WorkplaceSalesReportDTO>
    {
        /// <summary>
        /// This value is fixed for the builder's lifetime, so every report built by one instance
        /// receives the same setting.
        /// </summary>
        private readonly bool includeSalesByBusinessDay;

        public WorkplaceSalesReportBuilder(Func<Stream, string, Stream> localizeReport, bool includeSalesByBusinessDay)
            : base(localizeReport)
        {
            this.includeSalesByBusinessDay = includeSalesByBusinessDay;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "WorkplaceSalesReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(WorkplaceSalesReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            // bool.ToString gives "True" or "False", so the report definition receives the flag as
            // that text and must compare it as text.
            yield return new ReportParameter("IncludeSalesByBusinessDay", includeSalesByBusinessDay.ToString(), false);
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(WorkplaceSalesReportDTO report)
        {
            yield return new ReportDataSource("WorkplaceSalesDTO", report.Sales);
        }
    }
}

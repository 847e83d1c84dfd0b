/*
 * Feeds the tips-by-user report with company and date-range parameters and the Tips collection as
 * its only data source; it adds no localized labels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Bus.Reporting.DTOs;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    public class TipsByUserReportBuilder : ReportBuilder<TipsByUserReportDTO>
    {
        public TipsByUserReportBuilder(Func<Stream, string, Stream> localizeReport)
            : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "TipsByUserReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(TipsByUserReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            // Short dates in the current culture, marked not visible.
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(TipsByUserReportDTO report)
        {
            // The dataset name here is "TipsByUser", without the DTO suffix used in the builders
            // above, and it must match the layout as written.
            yield return new ReportDataSource("TipsByUser", report.Tips);
        }
    }
}

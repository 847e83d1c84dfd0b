/*
 * Describes the user logins report for the shared report builder. It names the embedded report,
 * passes BusinessName, Cif, FiscalName and the date range as hidden parameters, and binds the
 * login list as the only data source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Bus.Reporting.DTOs;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    public class UserLoginsReportBuilder : ReportBuilder<UserLoginsReportDTO>
    {
        public UserLoginsReportBuilder(Func<Stream, string, Stream> localizeReport)
            : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "UserLoginsReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(UserLoginsReportDTO report)
        {
            yield return new ReportParameter("BusinessName", report.BusinessName, false);
            yield return new ReportParameter("Cif", report.Cif, false);
            yield return new ReportParameter("FiscalName", report.FiscalName, false);
            // ToShortDateString formats the dates using the current thread culture, so the text
            // the report shows follows that culture.
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(UserLoginsReportDTO report)
        {
            yield return new ReportDataSource("UserLoginDTO", report.Logins);
        }
    }
}

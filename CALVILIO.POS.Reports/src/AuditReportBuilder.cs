/*
 * Feeds the "AuditReport" layout through the shared ReportBuilder pipeline. The audit DTO's date
 * range and query name become parameters, its events become the only data source, and the
 * constructor flag decides whether the layout shows events.
 */
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Localization;
using Res = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Reports
{
    public class AuditReportBuilder : ReportBuilder<AuditReportDTO>
    {
        private readonly bool includeEvents;

        public AuditReportBuilder(Func<Stream, string, Stream> localizeReport, bool includeEvents)
            : base(localizeReport)
        {
            this.includeEvents = includeEvents;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "AuditReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(AuditReportDTO report)
        {
            // The "/" in a custom format string is replaced by the current culture's date
            // separator, so the text can differ between cultures.
            yield return new ReportParameter("FromDate", report.From.ToString("dd/MM/yyyy"));
            yield return new ReportParameter("ToDate", report.To.ToString("dd/MM/yyyy"));
            yield return new ReportParameter("QueryName", report.QueryName);
            // bool.ToString gives "True" or "False".
            yield return new ReportParameter("ShowEvents", includeEvents.ToString());
            yield return new ReportParameter("RPT_TOTAL", Localize.Text(Res.Doc.RPT_TOTAL));
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(AuditReportDTO report)
        {
            yield return new ReportDataSource("AuditEventDTO", report.Events);
        }
    }
}

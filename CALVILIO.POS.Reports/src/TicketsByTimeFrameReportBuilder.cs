/*
 * Feeds the tickets-by-time-frame report with company and date-range parameters, a localized
 * tickets label, and the Sales collection as its one data source, bound unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    public class TicketsByTimeFrameReportBuilder : ReportBuilder<TicketsByTimeFrameReportDTO>
    {
        public TicketsByTimeFrameReportBuilder(Func<Stream, string, Stream> localizeReport)
            : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "TicketsByTimeFrameReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(TicketsByTimeFrameReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            // Dates use the current culture's short format and are marked not visible; the tickets
            // label keeps the default visible flag.
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            yield return new ReportParameter("RPT_TICKETS", Localize.Text(Res.Doc.RPT_TICKETS));
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(TicketsByTimeFrameReportDTO report)
        {
            // The name must match the layout's dataset; Sales is passed as is.
            yield return new ReportDataSource("TicketsByTimeFrameDTO", report.Sales);
        }
    }
}

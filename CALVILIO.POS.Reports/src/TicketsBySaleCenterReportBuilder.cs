/*
 * Feeds the tickets-by-sale-center report from the same DTO type the table companions report uses.
 * It supplies company and date-range parameters, a tickets label, and binds only the Sales rows.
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
    public class TicketsBySaleCenterReportBuilder : ReportBuilder<TableCompanionsBySaleCenterReportDTO>
    {
        public TicketsBySaleCenterReportBuilder(Func<Stream, string, Stream> localizeReport)
            : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "TicketsBySaleCenterReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(TableCompanionsBySaleCenterReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            // Unlike in the time-frame tickets report, the label here is marked not visible, like
            // the dates above.
            yield return new ReportParameter("RPT_TICKETS", Localize.Text(Res.Doc.RPT_TICKETS), false);
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(
            TableCompanionsBySaleCenterReportDTO report)
        {
            // The dataset name matches the one used by the table companions builder, and the
            // TableCompanionsAvg collection is left out.
            yield return new ReportDataSource("TableCompanionsBySaleCenterDTO", report.Sales);
        }
    }
}

/*
 * Supplies the tickets by workplace and time frame report with the company header, a hidden date
 * range and the sales rows from a TableCompanionsByWorkplaceAndTimeFrameReportDTO. It has no flags
 * or localized captions, and the constructor only forwards localizeReport to the base
 * ReportBuilder.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using System;
using System.Collections.Generic;
using System.IO;

namespace CALVILIO.POS.Reports
{
    public class TicketsByWorkplaceAndTimeFrameReportBuilder : ReportBuilder<TableCompanionsByWorkplaceAndTimeFrameReportDTO>
    {
        public TicketsByWorkplaceAndTimeFrameReportBuilder(Func<Stream, string, Stream> localizeReport) : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "TicketsByWorkplaceAndTimeFrameReport";
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportParameter> GetParameters(TableCompanionsByWorkplaceAndTimeFrameReportDTO report)
        {
            yield return new Microsoft.Reporting.WinForms.ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("CompanyDetails", report.CompanyDetails);
            // Dates use the current culture's short date format and are hidden from the parameter
            // prompt.
            yield return new Microsoft.Reporting.WinForms.ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("To", report.To.ToShortDateString(), false);
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportDataSource> GetDataSources(TableCompanionsByWorkplaceAndTimeFrameReportDTO report)
        {
            // The rows are exposed under the data set name TicketsByTimeFrameDTO, which the report
            // definition must use.
            yield return new Microsoft.Reporting.WinForms.ReportDataSource("TicketsByTimeFrameDTO", report.Sales);
        }
    }
}

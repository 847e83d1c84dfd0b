/*
 * Prepares the invitations-by-business-day report: company header, date range, two translated
 * captions, a flag that toggles product detail, and the invitation rows as the only data set. The
 * flag is fixed per builder instance at construction, so changing it needs a new builder.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Common.Localization;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    public class InvitationsByBusinessDayReportBuilder : ReportBuilder<InvitationsByBusinessDayReportDTO>
    {
        /// <summary>
        /// Captured once in the constructor and sent as the ShowProductDetails parameter.
        /// </summary>
        private readonly bool includeSaleFormats;

        public InvitationsByBusinessDayReportBuilder(Func<Stream, string, Stream> localizeReport, bool includeSaleFormats) : base(localizeReport)
        {
            this.includeSaleFormats = includeSaleFormats;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "InvitationsByBusinessDayReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(InvitationsByBusinessDayReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            // Here From and To pass false, so the date range is hidden from the parameter prompt.
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            yield return new ReportParameter("RPT_CIF", Localize.Text(Res.Doc.RPT_CIF), false);
            yield return new ReportParameter("RPT_SURCHAGE_NOT_INCLUDED", Localize.Text(Res.Doc.RPT_SURCHAGE_NOT_INCLUDED), false);
            // bool.ToString yields "True" or "False", which the report receives as text.
            yield return new ReportParameter("ShowProductDetails", includeSaleFormats.ToString());
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportDataSource> GetDataSources(InvitationsByBusinessDayReportDTO report)
        {
            yield return new Microsoft.Reporting.WinForms.ReportDataSource("Invitations", report.Invitations);
        }
    }
}

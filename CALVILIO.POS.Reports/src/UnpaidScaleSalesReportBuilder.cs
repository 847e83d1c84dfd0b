/*
 * Supplies the unpaid scale sales report to the shared report builder: the embedded report name,
 * the company header and date range, localized captions for the totals, and one data source bound
 * to the sales collection. Each override answers one hook of the generic base, and each yields its
 * items lazily, so the DTO is read only when the sequences are enumerated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Localization;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    public class UnpaidScaleSalesReportBuilder : ReportBuilder<UnpaidScaleSalesReportDTO>
    {
        public UnpaidScaleSalesReportBuilder(Func<Stream, string, Stream> localizeReport)
            : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "UnpaidScaleSalesReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(UnpaidScaleSalesReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            // The three-argument form passes false as the visible flag, which hides From, To and
            // the caption parameters from the viewer's prompt area. The two company parameters
            // keep the default visibility.
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            yield return new ReportParameter("RPT_TOTAL", Localize.Text(Res.Doc.RPT_TOTAL), false);
            yield return new ReportParameter("RPT_LINES", Localize.Text(Res.Doc.RPT_LINES), false);
            yield return new ReportParameter("RPT_TICKETS_COUNT", Localize.Text(Res.Doc.RPT_TICKETS_COUNT), false);
            yield return new ReportParameter("RPT_TOTAL_AMOUNT", Localize.Text(Res.Doc.RPT_TOTAL_AMOUNT), false);
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(UnpaidScaleSalesReportDTO report)
        {
            yield return new ReportDataSource("ScaleSaleItemDTO", report.Sales);
        }
    }
}

/*
 * Feeds the global sales report its company header, date range, translated captions and two data
 * sets: the sale rows and the report DTO itself. The localizeReport delegate goes straight to the
 * base ReportBuilder, and this class supplies only the resource key, the parameters and the data
 * sources. Both overrides are iterators, so the DTO is read only when their sequences are
 * enumerated.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Common.Localization;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    public class GlobalSalesReportBuilder : ReportBuilder<GlobalSalesReportDTO>
    {
        public GlobalSalesReportBuilder(Func<Stream, string, Stream> localizeReport) : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "GlobalSalesReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(GlobalSalesReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            // Short date text follows the current culture, so the same range prints differently
            // from one locale to another.
            yield return new ReportParameter("From", report.From.ToShortDateString());
            yield return new ReportParameter("To", report.To.ToShortDateString());
            // Passing false marks the caption parameter as not visible, so it carries translated
            // text into the layout without being prompted for.
            yield return new ReportParameter("RPT_GROSS_AMOUNT_SALES", Localize.Text(Res.Doc.RPT_GROSS_AMOUNT_SALES), false);
            yield return new ReportParameter("RPT_NET_AMOUNT_SALES", Localize.Text(Res.Doc.RPT_NET_AMOUNT_SALES), false);
            yield return new ReportParameter("RPT_GROSS_AMOUNT_SALES", Localize.Text(Res.Doc.RPT_GROSS_AMOUNT_SALES), false);
            yield return new ReportParameter("RPT_NUMBER_OF_TICKETS", Localize.Text(Res.Doc.RPT_NUMBER_OF_TICKETS), false);
            yield return new ReportParameter("RPT_TOTAL_CUOTA_AMOUNT", Localize.Text(Res.Doc.RPT_CUOTA), false);
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportDataSource> GetDataSources(GlobalSalesReportDTO report)
        {
            yield return new Microsoft.Reporting.WinForms.ReportDataSource("GlobalSalesDTO", report.Sales);
            // A one-item list makes the DTO's own properties available as a data set row.
            yield return new Microsoft.Reporting.WinForms.ReportDataSource("GlobalSalesReportDTO", new List<GlobalSalesReportDTO>() { report });
        }
    }
}

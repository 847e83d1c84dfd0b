/*
 * Builds the summary form of the global sales report from the same GlobalSalesReportDTO, adding
 * the VAT breakdown rows as a third data set and using its own set of captions. Parameters and
 * data sources are produced lazily by iterator methods for the base ReportBuilder, which receives
 * the localizeReport delegate in the constructor. The data source names are the keys that the
 * report definition's data sets must match, so renaming one here without changing the layout
 * breaks the binding.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Reports
{
    public class GlobalSalesSummaryReportBuilder : ReportBuilder<GlobalSalesReportDTO>
    {
        public GlobalSalesSummaryReportBuilder(Func<Stream, string, Stream> localizeReport) : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "GlobalSalesSummaryReport";
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportParameter> GetParameters(GlobalSalesReportDTO report)
        {
            yield return new Microsoft.Reporting.WinForms.ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("CompanyDetails", report.CompanyDetails);
            // From and To use the current culture's short date format. Unlike the captions below,
            // they use the two-argument constructor and so stay visible.
            yield return new Microsoft.Reporting.WinForms.ReportParameter("From", report.From.ToShortDateString());
            yield return new Microsoft.Reporting.WinForms.ReportParameter("To", report.To.ToShortDateString());
            yield return new Microsoft.Reporting.WinForms.ReportParameter("RPT_SURCHARGE_S", Localize.Text(Res.Doc.RPT_SURCHARGE_S), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("RPT_AMOUNT_S", Localize.Text(Res.Doc.RPT_AMOUNT_S), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("RPT_GROSS_AMOUNT_SALES", Localize.Text(Res.Doc.RPT_GROSS_AMOUNT_SALES), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("RPT_NET_AMOUNT_SALES", Localize.Text(Res.Doc.RPT_NET_AMOUNT_SALES), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("RPT_NUMBER_OF_TICKETS", Localize.Text(Res.Doc.RPT_NUMBER_OF_TICKETS), false);
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportDataSource> GetDataSources(GlobalSalesReportDTO report)
        {
            yield return new Microsoft.Reporting.WinForms.ReportDataSource("GlobalSalesDTO", report.Sales);
            yield return new Microsoft.Reporting.WinForms.ReportDataSource("VatSaleDTO", report.VatSales);
            // The report DTO is wrapped in a single-item list so its scalar properties can be read
            // as a data set row.
            yield return new Microsoft.Reporting.WinForms.ReportDataSource("GlobalSalesReportDTO", new List<GlobalSalesReportDTO>() { report });
        }
    }
}

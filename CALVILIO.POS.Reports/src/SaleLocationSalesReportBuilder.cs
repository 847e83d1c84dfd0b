/*
 * Feeds the sale-location sales report with a layout resource name, company and date-range
 * parameters, and the Sales collection unchanged; it sets no localized labels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Bus.Reporting.DTOs;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    public class SaleLocationSalesReportBuilder : ReportBuilder<SaleLocationSalesReportDTO>
    {
        public SaleLocationSalesReportBuilder(Func<Stream, string, Stream> localizeReport)
            : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "SalesLocationSalesReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(SaleLocationSalesReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            // Short dates in the current culture, passed with visible set to false so no prompt
            // appears; the company fields keep the default.
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(SaleLocationSalesReportDTO report)
        {
            // Sales is bound directly, with no filtering or ordering, under the dataset name the
            // layout expects.
            yield return new ReportDataSource("SaleLocationSalesDTO", report.Sales);
        }
    }
}

/*
 * Feeds the embedded ProductPreparationTimeReport with company header fields and the report period
 * as parameters. It passes the DTO's preparation time rows through unchanged as the single data
 * source.
 */
namespace CALVILIO.POS.Reports
{
    using Bus.Reporting.DTOs;
    using Microsoft.Reporting.WinForms;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class ProductPreparationTimeReportBuilder : ReportBuilder<ProductPreparationTimeReportDTO>
    {
        public ProductPreparationTimeReportBuilder(Func<Stream, string, Stream> localizeReport)
            : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "ProductPreparationTimeReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(ProductPreparationTimeReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            // From and To are hidden parameters formatted with the current culture's short date
            // pattern.
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(ProductPreparationTimeReportDTO report)
        {
            var sales = report.PreparationTimes;
            // No filtering or sorting happens here, and the name ProductPreparationTimeDTO must
            // match the dataset the report definition binds to.
            yield return new ReportDataSource("ProductPreparationTimeDTO", sales);
        }
    }
}

/*
 * Supplies the product-sales-by-time-frame report to the ReportBuilder base. It provides the
 * embedded report name, the company and date-range parameters and two localized column labels. Its
 * one data source holds the sales, ordered through CollectionSorter using the time frame name
 * given to the constructor.
 */
namespace CALVILIO.POS.Reports
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common.Localization;
    using static CALVILIO.POS.Common.Localization.Res;

    using Microsoft.Reporting.WinForms;

    public class ProductSalesByTimeFrameReportBuilder : ReportBuilder<ProductSalesByTimeFrameReportDTO>
    {
        /// <summary>
        /// Passed to the sorter's Sort call in GetDataSources and fixed for the builder's lifetime,
        /// so a different time frame needs a new builder.
        /// </summary>
        private readonly string timeFrameName;

        public ProductSalesByTimeFrameReportBuilder(Func<Stream, string, Stream> localizeReport, string timeFrameName)
            : base(localizeReport)
        {
            this.timeFrameName = timeFrameName;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "ProductSalesByTimeFrameReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(ProductSalesByTimeFrameReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            // The false argument hides the date parameter from the report viewer's parameter
            // prompt, and the date is formatted with the current culture's short date pattern.
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);

            yield return new ReportParameter("RPT_AMOUNT", Localize.Text(Doc.RPT_AMOUNT));
            yield return new ReportParameter("RPT_QUANTITY", Localize.Text(Doc.RPT_QUANTITY));
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(ProductSalesByTimeFrameReportDTO report)
        {
            ProductSalesByTimeFrameDTO[] sales =
                CollectionSorter.ForDescendingProperty(report.Sales, x => x.TimeFrameName, x => x.TotalQuantity).Sort(this.timeFrameName).ToArray();
            yield return new ReportDataSource("ProductSalesByTimeFrameDTO", sales);
        }
    }
}

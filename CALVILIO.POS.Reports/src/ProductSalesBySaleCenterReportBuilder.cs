/*
 * Builds a sales-by-sale-center report whose rows are reordered by CollectionSorter, using the
 * sale center name given at construction. Only header text, dates and two localized captions are
 * sent as parameters.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Bus.Reporting.DTOs;
using Microsoft.Reporting.WinForms;
using System.Linq;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Reports
{
    public class ProductSalesBySaleCenterReportBuilder : ReportBuilder<ProductSalesBySaleCenterReportDTO>
    {

        private readonly String saleCenterName;
        /// <summary>
        /// saleCenterName is kept only to be handed to Sort when the data source is built. It does
        /// not appear among the report parameters.
        /// </summary>
        public ProductSalesBySaleCenterReportBuilder(Func<System.IO.Stream, String, System.IO.Stream> localizeReport, String saleCenterName)
            : base(localizeReport)
        {
            this.saleCenterName = saleCenterName;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "ProductSalesBySaleCenterReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(ProductSalesBySaleCenterReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            // The two captions use the overload without a visibility flag, like the company
            // fields.
            yield return new ReportParameter("RPT_AMOUNT", Localize.Text(Res.Doc.RPT_AMOUNT));
            yield return new ReportParameter("RPT_QUANTITY", Localize.Text(Res.Doc.RPT_QUANTITY));
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(ProductSalesBySaleCenterReportDTO report)
        {
            // The sorter receives selectors for the sale-center name and the total quantity.
            // ToArray materializes the result, so the report gets a finished array.
            var sales = CollectionSorter.ForDescendingProperty(report.Sales, x => x.SaleCenterName, x => x.TotalQuantity).Sort(saleCenterName).ToArray();

            yield return new ReportDataSource("ProductSalesBySaleCenterDTO", sales);
        }
    }
}

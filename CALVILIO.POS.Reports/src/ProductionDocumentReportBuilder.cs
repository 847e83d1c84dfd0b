/*
 * Configures the "ProductionDocument" layout through ReportBuilder. The document's header fields
 * become parameters, its item rows become the single data source, and a constructor flag tells the
 * layout whether to show cost prices.
 */
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Reports
{
    public class ProductionDocumentReportBuilder : ReportBuilder<ProductionDocumentReport>
    {
        private readonly bool showCostPrices;

        public ProductionDocumentReportBuilder(Func<Stream, string, Stream> localizeReport, bool showCostPrices) 
            : base(localizeReport)
        {
            this.showCostPrices = showCostPrices;
        }

        /// <summary>
        /// Returning false keeps ReportBuilder from appending the two logo parameters, so this
        /// layout gets only the five parameters below.
        /// </summary>
        protected override bool IncludeDefaultParameters
        {
            get { return false; }
        }

        protected override string GetEmbeddedResourceName()
        {
            return "ProductionDocument";
        }

        protected override IEnumerable<ReportParameter> GetParameters(ProductionDocumentReport report)
        {
            // The third argument marks each parameter as not visible, which keeps it out of the
            // viewer's parameter prompt area.
            yield return new ReportParameter("Date", report.Date.ToString("dd/MM/yyyy"), false);
            yield return new ReportParameter("DocumentNumber", report.DocumentNumber, false);
            yield return new ReportParameter("WarehouseName", report.WarehouseName, false);
            yield return new ReportParameter("Notes", report.Notes, false);
            yield return new ReportParameter("ShowCostPrices", showCostPrices.ToString(), false);
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(ProductionDocumentReport report)
        {
            yield return new ReportDataSource("ProductionDocumentLineReport", report.Items);
        }
    }
}

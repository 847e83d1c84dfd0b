/*
 * Supplies the inventory layout's name, its parameters and its line data to the shared
 * ReportBuilder, which loads the layout and binds these values. Because IncludeDefaultParameters
 * returns false, the two logo parameters are not appended. The cost-price flag is fixed when the
 * builder is constructed and reaches the layout only as text.
 */
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Reports
{
    /// <summary>
    /// Builds the inventory document; it omits the default logo parameters, so its layout must not
    /// declare them.
    /// </summary>
    public class InventoryDocumentReportBuilder : ReportBuilder<InventoryDocumentReport>
    {
        /// <summary>
        /// Set once per builder, so every document rendered by this instance gets the same
        /// ShowCostPrices value.
        /// </summary>
        private readonly bool showCostPrices;

        public InventoryDocumentReportBuilder(Func<Stream, string, Stream> localizeReport, bool showCostPrices) 
            : base(localizeReport)
        {
            this.showCostPrices = showCostPrices;
        }

        protected override bool IncludeDefaultParameters
        {
            get { return false; }
        }

        protected override string GetEmbeddedResourceName()
        {
            return "InventoryDocument";
        }

        /// <summary>
        /// The list is built eagerly rather than through an iterator. Every entry except
        /// DocumentDescription passes false as ReportParameter's visibility flag.
        /// DocumentDescription joins the localized inventory label, "/" and the document id, so id
        /// 42 gives "&lt;label&gt;/42". The date is always written as day/month/year with leading
        /// zeros.
        /// </summary>
        protected override IEnumerable<ReportParameter> GetParameters(InventoryDocumentReport report)
        {
            return new List<ReportParameter>
                       {
                           new ReportParameter("WarehouseFiscalName", report.WarehouseFiscalName, false),
                           new ReportParameter("WarehouseCif", report.WarehouseCif, false),
                           new ReportParameter("WarehouseStreet", report.WarehouseStreet, false),
                           new ReportParameter("WarehouseCity", report.WarehouseCity, false),
                           new ReportParameter("WarehouseZipCode", report.WarehouseZipCode, false),
                           new ReportParameter("DocumentDescription", Localize.Text(Res.Doc.RPT_INVENTORY) + "/" + report.Id),
                           new ReportParameter("Date", report.Date.ToString("dd/MM/yyyy"), false),
                           new ReportParameter("Reason", report.Reason, false),
                           new ReportParameter("ShowCostPrices", showCostPrices.ToString(), false)
                       };
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(InventoryDocumentReport report)
        {
            // The data source name must match the dataset name in the layout.
            yield return new ReportDataSource("InventoryDocumentLineReport", report.Items);
        }
    }
}

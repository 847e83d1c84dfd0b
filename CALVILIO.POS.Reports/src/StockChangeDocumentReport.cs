/*
 * Turns a stock change DTO into a flat snapshot and feeds it to a report layout. Create copies
 * warehouse addresses, dates and state into properties. It also merges the document lines into
 * StockChangeDocumentLineReport rows, using GetProductDescription both to group lines and to label
 * them. StockChangeDocumentReportBuilder then takes a finished snapshot and turns its scalar
 * properties into named string parameters and its Items array into the single data source. It also
 * adds showCostPrices, which is fixed when the builder is constructed, as one more parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Warehouse;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    /// <summary>
    /// Report wrapper for a stock change document.
    /// </summary>
    public class StockChangeDocumentReport
    {
        /// <summary>
        /// Merged document lines, one per distinct description, cost price and unit; the builder
        /// binds this array as the report's data source.
        /// </summary>
        public StockChangeDocumentLineReport[] Items { get; private set; }

        public string FromWarehouseFiscalName { get; private set; }

        public string FromWarehouseCif { get; private set; }

        public string FromWarehouseStreet { get; private set; }

        public string FromWarehouseCity { get; private set; }

        public string FromWarehouseZipCode { get; private set; }

        public string ToWarehouseFiscalName { get; private set; }

        public string ToWarehouseCif { get; private set; }

        public string ToWarehouseStreet { get; private set; }

        public string ToWarehouseCity { get; private set; }

        public string ToWarehouseZipCode { get; private set; }

        /// <summary>
        /// Create has already turned this into its description text, unlike Type, which stays an
        /// enum so the builder can test for transfers.
        /// </summary>
        public string TransferState { get; private set; }

        /// <summary>
        /// Null when the document has no reception date; the builder then prints "--" instead of a
        /// date.
        /// </summary>
        public DateTime? ReceptionDate { get; private set; }

        public StockChangeType Type { get; private set; }

        public DateTime Date { get; private set; }

        public string Reason { get; private set; }

        public int Id { get; private set; }

        /// <summary>
        /// Creates a new report from a given stock change DTO.
        /// </summary>
        public static StockChangeDocumentReport Create(StockChangeForEditionDTO stockChange)
        {
            // Only transfers keep their own source warehouse. For every other type the source is
            // replaced by the destination, so the From and To properties below carry the same
            // warehouse. The assignment writes into the DTO that was passed in, so the caller sees
            // the change.
            stockChange.FromWarehouse = stockChange.Type == StockChangeType.Transfer
                ? stockChange.FromWarehouse
                : stockChange.ToWarehouse;

            return new StockChangeDocumentReport
            {
                FromWarehouseFiscalName = string.IsNullOrEmpty(stockChange.FromWarehouse.FiscalName)
                    ? stockChange.FromWarehouse.Name
                    : stockChange.FromWarehouse.FiscalName,
                FromWarehouseCif = stockChange.FromWarehouse.Cif,
                FromWarehouseStreet = stockChange.FromWarehouse.Street,
                FromWarehouseCity = stockChange.FromWarehouse.City,
                FromWarehouseZipCode = stockChange.FromWarehouse.ZipCode,

                ToWarehouseFiscalName = string.IsNullOrEmpty(stockChange.ToWarehouse.FiscalName)
                    ? stockChange.ToWarehouse.Name
                    : stockChange.ToWarehouse.FiscalName,
                ToWarehouseCif = stockChange.ToWarehouse.Cif,
                ToWarehouseStreet = stockChange.ToWarehouse.Street,
                ToWarehouseCity = stockChange.ToWarehouse.City,
                ToWarehouseZipCode = stockChange.ToWarehouse.ZipCode,

                ReceptionDate = stockChange.ReceptionDate,
                TransferState = stockChange.TransferState.GetDescription(),

                Date = stockChange.Date,
                Reason = stockChange.Reason,
                Id = stockChange.Id,
                Type = stockChange.Type,

                Items = stockChange.Lines
                    .GroupBy(x => new { product = GetProductDescription(x.Product, x.Lot), x.Product.CostPrice, unitName = x.Product.Unit.Name })
                    .Select(x => new StockChangeDocumentLineReport()
                    {
                        QuantityInSaleUnits = x.Sum(l => l.Quantity),
                        Product = GetProductDescription(x.First().Product, x.First().Lot),
                        TotalCostPrice = x.Sum(l => l.TotalCostPrice),
                        CostPrice = x.Key.CostPrice,
                        UnitOfMeasurement = x.Key.unitName
                    }).ToArray()
            };
        }

        /// <summary>
        /// Builds the multi-line label used both as the grouping key and as the printed product
        /// text. It starts from the name and adds a size/color line when either has a non-zero Id.
        /// It adds a lot line when a lot with a non-zero Id is given. Each extra line starts with
        /// CRLF and four spaces, so a product with size M and colour Blue yields "Shirt\r\n    M /
        /// Blue".
        /// </summary>
        private static string GetProductDescription(StockedProductDTO product, LotInDocumentDTO? lot = null)
        {
            var productDescription = new StringBuilder(product.Name);

            if (product.Color.Id != 0 || product.Size.Id != 0)
            {
                productDescription.AppendFormat("\r\n    {0} / {1}", product.Size.Name, product.Color.Name);
            }

            if (lot != null && lot.Id != 0)
            {
                productDescription.AppendFormat("\r\n    {0}: {1}", Localize.Text(Msg.MSG_LOT_DESCRIPTION_IN_DOCUMENT_LINE), lot.Number);
            }

            return productDescription.ToString();
        }
    }

    /// <summary>
    /// Creates a report for a stock change document.
    /// </summary>
    public class StockChangeDocumentReportBuilder : ReportBuilder<StockChangeDocumentReport>
    {
        /// <summary>
        /// Fixed for the builder's lifetime and passed to every report it builds as the
        /// ShowCostPrices parameter.
        /// </summary>
        private readonly bool showCostPrices;

        /// <summary>
        /// Creates a new instance of the <see cref="StockChangeDocumentReportBuilder"/> class.
        /// </summary>
        /// <param name="localizeReport">Localizes the report definition stream.</param>
        public StockChangeDocumentReportBuilder(Func<System.IO.Stream, string, System.IO.Stream> localizeReport, bool showCostPrices)
            : base(localizeReport)
        {
            this.showCostPrices = showCostPrices;
        }

        /// <summary>
        /// Always return false. Created reports require specific parameters.
        /// </summary>
        protected override bool IncludeDefaultParameters
        {
            get { return false; }
        }

        /// <summary>
        /// Retrieves the name of the embedded resource containing the report's layout.
        /// </summary>
        protected override string GetEmbeddedResourceName()
        {
            return "StockChangeDocument";
        }

        /// <summary>
        /// Returns the required parameters for the given report.
        /// </summary>
        protected override IEnumerable<ReportParameter> GetParameters(StockChangeDocumentReport report)
        {
            // Every value is passed as a string, with the visible flag set to false. Dates use the
            // dd/MM/yyyy pattern, in which .NET replaces the slash with the current culture's date
            // separator.
            return new List<ReportParameter>
            {
                new ReportParameter("FromWarehouseFiscalName", report.FromWarehouseFiscalName, false),
                new ReportParameter("FromWarehouseCif", report.FromWarehouseCif, false),
                new ReportParameter("FromWarehouseStreet", report.FromWarehouseStreet, false),
                new ReportParameter("FromWarehouseCity", report.FromWarehouseCity, false),
                new ReportParameter("FromWarehouseZipCode", report.FromWarehouseZipCode, false),

                new ReportParameter("ToWarehouseFiscalName", report.ToWarehouseFiscalName, false),
                new ReportParameter("ToWarehouseCif", report.ToWarehouseCif, false),
                new ReportParameter("ToWarehouseStreet", report.ToWarehouseStreet, false),
                new ReportParameter("ToWarehouseCity",report.ToWarehouseCity, false),
                new ReportParameter("ToWarehouseZipCode", report.ToWarehouseZipCode, false),

                new ReportParameter("Type", report.Type.GetDescription() + "/" + report.Id, false),
                new ReportParameter("Date", report.Date.ToString("dd/MM/yyyy"), false),
                new ReportParameter("Reason", report.Reason, false),

                new ReportParameter("TransferState", report.TransferState, false),
                new ReportParameter("ReceptionDate", report.ReceptionDate != null
                    ? report.ReceptionDate.Value.ToString("dd/MM/yyyy")
                    : "--", false),

                new ReportParameter("ShowTargetWarehouse", (report.Type == StockChangeType.Transfer).ToString(), false),
                new ReportParameter("FromWarehouseName", 
                    report.Type == StockChangeType.Transfer
                        ? Localize.Text(Doc.RPT_FROM_WAREHOUSE)
                        : Localize.Text(Doc.RPT_WAREHOUSE), false),
                new ReportParameter("ShowCostPrices", showCostPrices.ToString(), false),
            };
        }

        /// <summary>
        /// Returns the required data sources for the given report.
        /// </summary>
        protected override IEnumerable<ReportDataSource> GetDataSources(StockChangeDocumentReport report)
        {
            // The data source name must match the dataset name in the embedded layout, or the line
            // table gets no rows.
            yield return new ReportDataSource("StockChangeDocumentLineReport", report.Items);
        }
    }
}

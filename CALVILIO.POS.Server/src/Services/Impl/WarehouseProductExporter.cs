/*
 * Exports warehouse product lists for inventory counts, purchase receipts and stock changes, as
 * either an Excel workbook or a CSV file returned as bytes. Each public export picks Excel only
 * for ProductExportFormat.Excel and falls back to CSV for any other value. The Excel path builds a
 * DataTable with localized headers and the product's fixed columns, leaves the entry columns
 * empty, and hands it to the Excel gateway with a template key. The CSV path writes one
 * comma-separated line per product with no header. Server settings are read while building
 * purchase and stock-change tables to decide whether a lot-number column is added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Infrastructure.ExcelIntegration;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using Path = System.IO.Path;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class WarehouseProductExporter : IWarehouseProductExporter
    {
        private readonly IExcelGateway excelGateway;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        #region Templates

        /// <summary>
        /// Template keys passed to the Excel gateway, one per export kind.
        /// </summary>
        const string INVENTORY_TEMPLATE = "xlsx.inventory.template";
        const string PURCHASE_TEMPLATE = "xlsx.purchase.template";
        const string STOCK_CHANGE_TEMPLATE = "xlsx.stockChange.template";

        #endregion

        public WarehouseProductExporter(IExcelGateway excelGateway, IObjectPersister<ServerSettings> settingsStore)
        {
            this.excelGateway = excelGateway;
            this.settingsStore = settingsStore;
        }

        /// <summary>
        /// When showExpectedStock is false, both formats put a localized text in place of the
        /// product's current stock.
        /// </summary>
        public byte[] ExportForInventory(IEnumerable<ProductToExportDTO> products, ProductExportFormat format, bool showExpectedStock)
        {
            return format == ProductExportFormat.Excel
                ? WriteInventoryToExcel(products, showExpectedStock)
                : WriteInventoryToCsv(products, showExpectedStock);
        }
        public byte[] ExportForPurchase(IEnumerable<ProductToExportDTO> products, ProductExportFormat format)
        {
            return format == ProductExportFormat.Excel
                ? WritePurchaseToExcel(products)
                : WritePurchaseToCsv(products);
        }
        public byte[] ExportForStockChange(IEnumerable<ProductToExportDTO> products, ProductExportFormat format)
        {
            return format == ProductExportFormat.Excel
                ? WriteStockChangeToExcel(products)
                : WriteStockChangeToCsv(products);
        }

        /// <summary>
        /// Purchase and stock-change CSV lines are identical: barcode, name and location, with no
        /// quantity fields.
        /// </summary>
        private byte[] WritePurchaseToCsv(IEnumerable<ProductToExportDTO> products)
        {
            StringBuilder lines = products.Aggregate(new StringBuilder(),
                (b, p) => b.AppendLine($"{p.Barcode},{FormatString(p.Name)},{FormatString(p.Location)}"));

            // Encoding.UTF8.GetBytes emits no byte-order mark, so the output starts directly with
            // the first barcode.
            return Encoding.UTF8.GetBytes(lines.ToString());
        }
        private byte[] WriteStockChangeToCsv(IEnumerable<ProductToExportDTO> products)
        {
            StringBuilder lines = products.Aggregate(new StringBuilder(),
                (b, p) => b.AppendLine($"{p.Barcode},{FormatString(p.Name)},{FormatString(p.Location)}"));

            return Encoding.UTF8.GetBytes(lines.ToString());
        }

        private byte[] WritePurchaseToExcel(IEnumerable<ProductToExportDTO> products)
        {
            return excelGateway.SaveToBytes(PURCHASE_TEMPLATE, CreatePurchaseTable(products));
        }
        private byte[] WriteStockChangeToExcel(IEnumerable<ProductToExportDTO> products)
        {
            return excelGateway.SaveToBytes(STOCK_CHANGE_TEMPLATE, CreateStockChangeTable(products));
        }

        private byte[] WriteInventoryToCsv(IEnumerable<ProductToExportDTO> products, bool showExpectedStock)
        {
            // Each line has four fields. The stock is written with F3 in the invariant culture, so
            // 12.5 becomes 12.500 with a dot, which cannot clash with the comma separator.
            StringBuilder lines = products.Aggregate(new StringBuilder(), (b, p) => 
                b.AppendLine(string.Format("{0},{1},{2},{3}", 
                    p.Barcode, FormatString(p.Name), FormatString(p.Location), 
                    showExpectedStock
                        ? p.CurrentStock.ToString("F3", CultureInfo.InvariantCulture)
                        : Localize.Text(Res.Msg.MSG_EXPORT_INVENTORY_TO_EXCEL_NOT_VALID_QUANTITY))));

            return Encoding.UTF8.GetBytes(lines.ToString());
        }

        /// <summary>
        /// Commas inside a value would split it into extra CSV fields, so they become spaces: "Box,
        /// large" becomes "Box  large". The value must not be null, since Replace is called on it.
        /// </summary>
        private string FormatString(string name)
        {
            return name.Replace(",", " ");
        }

        private byte[] WriteInventoryToExcel(IEnumerable<ProductToExportDTO> products, bool showExpectedStock)
        {
            return excelGateway.SaveToBytes(INVENTORY_TEMPLATE, 
                CreateInventoryTable(products, showExpectedStock));
        }

        /// <summary>
        /// Rows fill only the first seven columns, leaving the current-stock column empty for the
        /// counted quantity, which is why it alone allows nulls. The expected-stock column is typed
        /// string when the stock is hidden, because a decimal column would reject the localized
        /// text placed there. It uses no instance state and is static.
        /// </summary>
        public static DataTable CreateInventoryTable(IEnumerable<ProductToExportDTO> products, bool showExpectedStock)
        {
            // The table names are fixed literals, unlike the column headers, which come from
            // Localize.Text.
            var table = new DataTable("Inventario");
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_ID_CLM), typeof (int)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_FAMILY_CLM), typeof (string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_NAME_CLM), typeof (string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_LOCATION_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_BARCODE_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_UNIT_CLM), typeof (string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_EXPECTED_STOCK_CLM), showExpectedStock ? typeof(decimal) : typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_CURRENT_STOCK_CLM), typeof (decimal)).AllowDBNull = true;

            products.Each(p => {
                // Rows.Add with an array shorter than the column count leaves the remaining
                // columns at their default, here DBNull.
                var row = showExpectedStock ?
                    new object[] {p.Id, p.Family, p.Name, p.Location, p.Barcode,p.Unit,p.CurrentStock} : 
                    new object[] {p.Id, p.Family, p.Name, p.Location, p.Barcode,p.Unit,
                        Localize.Text(Res.Msg.MSG_EXPORT_INVENTORY_TO_EXCEL_NOT_VALID_QUANTITY)};

                        table.Rows.Add(row);
            });
            return table;
        }
        /// <summary>
        /// Each row supplies six values, leaving quantity, purchase price and any lot number empty;
        /// these columns allow nulls so that the rows can be added.
        /// </summary>
        public DataTable CreatePurchaseTable(IEnumerable<ProductToExportDTO> products)
        {
            var table = new DataTable("Albarán de Entrada");
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_ID_CLM), typeof(int)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_FAMILY_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_NAME_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_LOCATION_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_BARCODE_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_UNIT_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_QUANTITY_IN_PURCHASE_UNITS_CLM), typeof(decimal)).AllowDBNull = true;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_PURCHASE_PRICE_CLM), typeof(decimal)).AllowDBNull = true;

            // Settings are loaded on every call, so the lot-number column follows the current
            // traceability setting; when present, it is the last column, after the price.
            if (settingsStore.Load().EnableTraceabilityModule)
            {
                table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_LOT_NUMBER_CLM), typeof(string)).AllowDBNull = true;
            }

            products.Each(p => {                          
                table.Rows.Add(new object[] { p.Id, p.Family, p.Name, p.Location, p.Barcode, p.Unit });
            });
            return table;
        }
        /// <summary>
        /// Same layout as the purchase table but without the price column, with quantity in sale
        /// units; the six values per row leave quantity and any lot number empty.
        /// </summary>
        public DataTable CreateStockChangeTable(IEnumerable<ProductToExportDTO> products)
        {
            var table = new DataTable("Variación de Stock");
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_ID_CLM), typeof(int)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_FAMILY_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_NAME_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_LOCATION_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_BARCODE_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_UNIT_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_QUANTITY_IN_SALE_UNITS_CLM), typeof(decimal)).AllowDBNull = true;

            if (settingsStore.Load().EnableTraceabilityModule)
            {
                table.Columns.Add(Localize.Text(Res.Msg.MSG_PRODUCT_EXPORTER_LOT_NUMBER_CLM), typeof(string)).AllowDBNull = true;
            }
            products.Each(p =>
            {
                table.Rows.Add(new object[] { p.Id, p.Family, p.Name, p.Location, p.Barcode, p.Unit });
            });
            return table;
        }

    }
}

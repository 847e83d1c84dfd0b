/*
 * Turns an uploaded file of product lines into DTOs for inventory counts, purchases and stock
 * changes. Each public entry point picks a path by format. CSV bytes are decoded as UTF-8, split
 * into non-empty lines and parsed column by column by position. Any other format goes to the Excel
 * gateway, whose last table is read as a DataTable with a header row and fixed column positions.
 * Bad input raises an ArgumentException with a localized message naming the line or cell. Excel
 * purchase and stock-change parsing read the server settings to decide whether a lot-number column
 * is expected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.ExcelIntegration;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class WarehouseProductParser : IWarehouseProductParser
    {
        #region Constructors

        public WarehouseProductParser(IExcelGateway gateway, IObjectPersister<ServerSettings> settingsStore)
        {
            this.gateway = gateway;
            this.settingsStore = settingsStore;
        }

        #endregion

        #region Methods

        public InventoryCountLineInFileDTO[] ParseInventoryCount(ProductExportFormat format, byte[] fileContent)
        {
            // Any format other than Csv is treated as Excel, and only the last table name returned
            // by the gateway is loaded.
            return format == ProductExportFormat.Csv
                       ? ParseCsvLinesForInventoryCount(fileContent)
                       : ParseExcelTableForInventory(gateway.Load(fileContent, gateway.GetTableNames(fileContent).Last()));
        }

        public PurchaseLineInFileDTO[] ParsePurchase(ProductExportFormat format, byte[] fileContent)
        {
            return format == ProductExportFormat.Csv
                       ? ParseCsvLinesForPurchase(fileContent)
                       : ParseExcelTableForPurchase(gateway.Load(fileContent, gateway.GetTableNames(fileContent).Last()));
        }

        public StockChangeLineInFileDTO[] ParseStockChange(ProductExportFormat format, byte[] fileContent)
        {
            return format == ProductExportFormat.Csv
                       ? ParseCsvLinesForStockChange(fileContent)
                       : ParseExcelTableForStockChange(gateway.Load(fileContent, gateway.GetTableNames(fileContent).Last()));
        }

        private InventoryCountLineInFileDTO[] ParseCsvLinesForInventoryCount(byte[] fileContent)
        {
            return ReadAllLines(fileContent)
                .Select(ParseCsvInventoryLine)
                .ToArray();
        }

        private PurchaseLineInFileDTO[] ParseCsvLinesForPurchase(byte[] fileContent)
        {
            return ReadAllLines(fileContent)
                .Select(ParseCsvPurchaseLine)
                .ToArray();
        }

        private StockChangeLineInFileDTO[] ParseCsvLinesForStockChange(byte[] fileContent)
        {
            return ReadAllLines(fileContent)
                .Select(ParseCsvStockChangeLine)
                .ToArray();
        }

        /// <summary>
        /// Accepts 1 to 3 columns: barcode, then an optional quantity, then an optional lot. For
        /// "A1" the quantity defaults to 1 and the lot is empty, while "A1,2.5,L9" yields quantity
        /// 2.5 and lot "L9". lineIndex is the zero-based position among non-empty lines, supplied
        /// by the indexed Select overload.
        /// </summary>
        public StockChangeLineInFileDTO ParseCsvStockChangeLine(string line, int lineIndex)
        {
            string[] columns = line.Split(',');

            AssertLength(line, lineIndex, columns, 1, 2, 3);

            return new StockChangeLineInFileDTO
            {
                Barcode = GetBarcode(line, lineIndex, columns, 0),
                Quantity = columns.Length == 1 ? 1 : GetDecimal(line, lineIndex, columns, 1),
                LotNumber = columns.Length < 3 ? string.Empty : GetLotNumber(columns, 2)
            };
        }


        /// <summary>
        /// Barcode, quantity and unit price are all required, and the lot number is an optional
        /// fourth column. Unlike stock changes, there is no default quantity.
        /// </summary>
        public PurchaseLineInFileDTO ParseCsvPurchaseLine(string line, int lineIndex)
        {
            string[] columns = line.Split(',');

            AssertLength(line, lineIndex, columns, 3, 4);

            return new PurchaseLineInFileDTO
            {
                Barcode = GetBarcode(line, lineIndex, columns, 0),
                Quantity = GetDecimal(line, lineIndex, columns, 1),
                UnitPrice = GetDecimal(line, lineIndex, columns, 2),
                LotNumber = columns.Length == 3 ? string.Empty : GetLotNumber(columns, 3)
            };
        }

        /// <summary>
        /// A single column means a count of 1 for that barcode, so a file of one scanned barcode
        /// per line gives each line a count of 1. Duplicate barcodes stay as separate DTOs here.
        /// </summary>
        public static InventoryCountLineInFileDTO ParseCsvInventoryLine(string line, int lineIndex)
        {
            string[] columns = line.Split(',');

            AssertLength(line, lineIndex, columns, 1, 2);

            return new InventoryCountLineInFileDTO
            {
                Barcode = GetBarcode(line, lineIndex, columns, 0),
                ActualStock = columns.Length == 1 ? 1 : GetDecimal(line, lineIndex, columns, 1)
            };
        }

        /// <summary>
        /// Compares the exact column count with the allowed counts. A trailing comma adds an empty
        /// column, so "A1," has 2 columns and its empty quantity then fails numeric parsing.
        /// </summary>
        private static void AssertLength(string line, int lineIndex, string[] columns, params int[] validLengths)
        {
            if (!columns.Length.IsIn(validLengths))
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_NUMBER_OF_COLUMNS, lineIndex, columns.Length, line));
            }
        }

        private static string GetLotNumber(string[] columns, int columnIndex)
        {
            return columns[columnIndex].Trim();
        }

        /// <summary>
        /// A barcode that is empty or only whitespace is rejected, and the column reported in the
        /// message is one-based.
        /// </summary>
        private static string GetBarcode(string line, int lineIndex, string[] columns, int columnIndex)
        {
            string barcode = columns[columnIndex].Trim();

            if (string.IsNullOrEmpty(barcode))
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_BARCODE_WHILE_PARSING_LINE, lineIndex, columnIndex + 1, line));
            }

            return barcode;
        }

        /// <summary>
        /// Parses with the invariant culture, so '.' is the decimal separator whatever the server
        /// locale. NumberStyles.Any also accepts signs, surrounding spaces and exponents, so "1e2"
        /// gives 100.
        /// </summary>
        private static decimal GetDecimal(string line, int lineIndex, string[] columns, int columnIndex)
        {
            decimal value;

            if (!decimal.TryParse(columns[columnIndex].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                throw new ArgumentException(
                    Localize.Text(Res.Msg.MSG_INVALID_NUMERIC_VALUE_WHILE_PARSING_LINE, lineIndex, columnIndex + 1, line));
            }

            return value;
        }

        private static IEnumerable<string> ReadAllLines(byte[] fileContent)
        {
            using (var stream = new MemoryStream(fileContent))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                // Splitting on both '\r' and '\n' and dropping empty strings handles CRLF, LF and
                // CR endings and skips blank lines. A line of only spaces is kept, however, and
                // then fails the barcode check.
                return reader.ReadToEnd().Split('\r', '\n').Where(x => !string.IsNullOrEmpty(x)).ToArray();
            }
        }

        /// <summary>
        /// Expects exactly 8 columns. Rows with an empty column H (index 7, the counted stock) are
        /// skipped, so only counted products are returned. Column A holds the product id, C the
        /// description and E the barcode.
        /// </summary>
        public static InventoryCountLineInFileDTO[] ParseExcelTableForInventory(DataTable excelTable)
        {
            AssertColumns(excelTable, 8); //Check headers line are ok

            return excelTable.Rows.Cast<DataRow>()
                .Where(row => HasValue(row, 7))
                .Select(row => new InventoryCountLineInFileDTO
                {
                    ProductId = GetInt(row, 0),
                    Description = GetString(row, 2),
                    Barcode = GetBarcode(row, 4),
                    ActualStock = GetDecimal(row, 7),
                })
                .ToArray();
        }

        /// <summary>
        /// Expects 9 columns when the traceability module is on, with the lot in column I, and 8
        /// otherwise. Rows with an empty quantity in column G are skipped. The unit price in column
        /// H is read only when the quantity is non-zero, so a zero-quantity row with an empty price
        /// does not throw, and the final filter drops such rows anyway.
        /// </summary>
        public PurchaseLineInFileDTO[] ParseExcelTableForPurchase(DataTable excelTable)
        {
            // Settings are loaded once per call and captured by the lambdas below, so the expected
            // column count and the lot reading always agree.
            var settings = settingsStore.Load();

            AssertColumns(excelTable, settings.EnableTraceabilityModule ? 9 : 8); //Check headers line are ok

            return excelTable.Rows.Cast<DataRow>()
                .Where(row => HasValue(row, 6))
                .Select(row => new PurchaseLineInFileDTO
                {
                    ProductId = GetInt(row, 0),
                    Description = GetString(row, 2),
                    Barcode = GetBarcode(row, 4),
                    Quantity = GetDecimal(row, 6),
                    UnitPrice = GetDecimal(row, 6) == 0 ? 0 : GetDecimal(row, 7),
                    LotNumber = settings.EnableTraceabilityModule ? GetLotNumber(row, 8) : string.Empty
                })
                .Where(x => x.Quantity != 0)
                .ToArray();
        }

        /// <summary>
        /// Uses the purchase layout without the price column: 8 columns with traceability (lot in
        /// column H) or 7 without. Rows with an empty or zero quantity in column G are dropped.
        /// </summary>
        public StockChangeLineInFileDTO[] ParseExcelTableForStockChange(DataTable excelTable)
        {
            var settings = settingsStore.Load();

            AssertColumns(excelTable, settings.EnableTraceabilityModule ? 8 : 7); //Check headers line are ok

            return excelTable.Rows.Cast<DataRow>()
                .Where(row => HasValue(row, 6))
                .Select(row => new StockChangeLineInFileDTO
                {
                    ProductId = GetInt(row, 0),
                    Description = GetString(row, 2),
                    Barcode = GetBarcode(row, 4),
                    Quantity = GetDecimal(row, 6),
                    LotNumber = settings.EnableTraceabilityModule ? GetLotNumber(row, 7) : string.Empty
                })
                .Where(x => x.Quantity != 0)
                .ToArray();
        }

        private static bool HasValue(DataRow row, int columnIndex)
        {
            // An empty Excel cell arrives as DBNull, and any other value, including an empty
            // string, counts as present.
            return row[columnIndex] != DBNull.Value;
        }

        private static void AssertColumns(DataTable excelTable, int columnCount)
        {
            // The table must have exactly the expected number of columns, and both extra and
            // missing columns fail before any row is read.
            if (excelTable.Columns.Count != columnCount)
            {
                throw new ArgumentException(
                    Localize.Text(Res.Msg.MSG_INVALID_NUMBER_OF_COLUMNS_IN_EXCEL_TABLE, columnCount,
                                              excelTable.Columns.Count));
            }
        }

        private static string GetLotNumber(DataRow row, int columnIndex)
        {
            return row[columnIndex].ToString().Trim();
        }

        private static int GetInt(DataRow row, int columnIndex)
        {
            var rowNumber = row.Table.Rows.IndexOf(row) + 2; //Start in 0 and 1 is the header row

            // Only int or double cell values pass, so text or an empty cell (DBNull) throws with
            // the sheet row and column letter. Convert.ToInt32 rounds a double to the nearest
            // integer with ties to even, so 2.5 becomes 2.
            if (!row[columnIndex].GetType().IsIn(typeof(int), typeof(double)))
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_EXCEL_COLUMN_MUST_BE_NUMERIC, rowNumber,
                                                          ColumnToName(columnIndex)));
            }
            return Convert.ToInt32(row[columnIndex]);
        }

        private static decimal GetDecimal(DataRow row, int columnIndex)
        {
            var rowNumber = row.Table.Rows.IndexOf(row) + 2; //Start in 0 and 1 is the header row

            // Decimal, double and int values are accepted. A number stored as text, or an empty
            // cell, throws with the sheet row and column letter.
            if (!row[columnIndex].GetType().IsIn(typeof(decimal), typeof(double), typeof(int)))
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_EXCEL_COLUMN_MUST_BE_NUMERIC, rowNumber,
                                                          ColumnToName(columnIndex)));
            }

            return Convert.ToDecimal(row[columnIndex], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Maps a zero-based column index to a single column letter: 0 gives "A" and 7 gives "H".
        /// </summary>
        private static string ColumnToName(int columnIndex)
        {
            return "ABCDEFGHIJKLMNOPQRSTUVWXYZ"[columnIndex].ToString();
        }

        /// <summary>
        /// A cell may list several barcodes separated by commas, and only the first is kept, so
        /// "111, 222" gives "111". An empty cell gives an empty string rather than an error, unlike
        /// the CSV path.
        /// </summary>
        private static string GetBarcode(DataRow row, int columnIndex)
        {
            var barcodes = row[columnIndex].ToString().Split(',');
            return barcodes[0].Trim();
        }

        private static string GetString(DataRow row, int columnIndex)
        {
            return row[columnIndex].ToString().Trim();
        }

        #endregion

        private readonly IExcelGateway gateway;
        private readonly IObjectPersister<ServerSettings> settingsStore;
    }
}

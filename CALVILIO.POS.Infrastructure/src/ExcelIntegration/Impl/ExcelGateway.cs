/*
 * Converts between DataTables and Excel workbooks with EPPlus. Saving copies a template from the
 * application base directory to the target file or a temp file, then adds a worksheet named after
 * the table with headers in row 1. Loading reads one named worksheet: headers come from row 1 up
 * to the first blank header, data comes from row 2 up to the first fully blank row, and column
 * types are inferred from the data cells. The byte-array overloads go through temp files that are
 * deleted in finally blocks.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using OfficeOpenXml;

namespace CALVILIO.POS.Infrastructure.ExcelIntegration.Impl
{
    public class ExcelGateway : IExcelGateway
    {
        /// <summary>
        /// Resolved against the application base directory, not the working directory.
        /// </summary>
        const string DEFAULT_EXCEL_TEMPLATE = "xlsx.template";

        private readonly IFileSystem fileSystem;

        public ExcelGateway(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public void Save(string fileName, DataTable table)
        {
            Save(fileName, DEFAULT_EXCEL_TEMPLATE, table);
        }

        public void Save(string fileName, string templateFile, DataTable table)
        {
            string templateFilePath = Path.Combine(new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).FullName, templateFile);

            //copiar template y escribir la información
            fileSystem.CopyFile(templateFilePath, fileName, true);

            AddTable(fileName, table);
        }

        public byte[] SaveToBytes(DataTable table)
        {
            return SaveToBytes(DEFAULT_EXCEL_TEMPLATE, table);
        }

        public byte[] SaveToBytes(string templateFile, DataTable table)
        {
            string templateFilePath = Path.Combine(new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).FullName, templateFile);

            // GetTempFileName creates an empty file, and the template copy below overwrites it.
            string tempExcel = Path.GetTempFileName();

            try
            {
                //copiar template y escribir la información
                fileSystem.CopyFile(templateFilePath, tempExcel, true);

                return AddTableAndGetBytes(tempExcel, table);
            }
            finally
            {
                if (fileSystem.ExistsFile(tempExcel))
                {
                    fileSystem.DeleteFile(tempExcel);
                }
            }
        }

        public void AddTable(string fileName, DataTable table)
        {
            using (var package = new ExcelPackage(new FileInfo(fileName)))
            {
                // The sheet name comes from TableName, and the sheet is added after any sheets the
                // template already contains.
                var worksheet = package.Workbook.Worksheets.Add(table.TableName);
                // Passing true writes the column names in row 1 and the data from row 2.
                worksheet.Cells["A1"].LoadFromDataTable(table, true);
                worksheet.Cells.AutoFitColumns();
                package.Save();
            }
        }

        public byte[] AddTableAndGetBytes(string fileName, DataTable table)
        {
            using (var package = new ExcelPackage(new FileInfo(fileName)))
            {
                var worksheet = package.Workbook.Worksheets.Add(table.TableName);
                worksheet.Cells["A1"].LoadFromDataTable(table, true);
                worksheet.Cells.AutoFitColumns();
                // Returns the package content as bytes without saving it back to fileName.
                return package.GetAsByteArray();
            }
        }

        public DataTable Load(string fileName, string tableName)
        {
            using (var package = new ExcelPackage(new FileInfo(fileName)))
            {
                // Single throws if no worksheet has exactly this name.
                var worksheet = package.Workbook.Worksheets.Single(x => x.Name == tableName);

                var table = new DataTable { TableName = tableName };

                // Data must start at A1; a sheet with blank leading rows or a blank first column
                // is rejected.
                if (worksheet.Cells[1, 1].Value == null)
                {
                    throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_EXCEL_CANNOT_HAVE_EMPTY_ROWS_BEFORE_DATA, tableName));
                }

                // Headers are read left to right and reading stops at the first blank one, so
                // columns after a gap are dropped. For example, headers A, B, blank, D give two
                // columns.
                for (var column = 1; column <= worksheet.Dimension.End.Column; column++)
                {
                    if (ColumnHeaderIsEmpty(column, worksheet))
                        break;

                    string columnName = worksheet.Cells[1, column].Text;

                    Type columnType = GuessType(worksheet, column);
                    table.Columns.Add(columnName, columnType);
                }

                // Reading stops at the first row whose header-column cells are all blank, so any
                // rows after it are ignored.
                for (int rowNum = 2; rowNum <= worksheet.Dimension.End.Row; rowNum++)
                {
                    if (RowIsEmpty(rowNum, worksheet, table))
                        break;

                    // The range covers only the header columns, so extra cells to the right are
                    // skipped. The subtraction converts Excel's 1-based column to the DataTable's
                    // 0-based index.
                    ExcelRange wsRow = worksheet.Cells[rowNum, 1, rowNum, table.Columns.Count];
                    DataRow row = table.Rows.Add();
                    foreach (ExcelRangeBase cell in wsRow)
                    {
                        row[cell.Start.Column - 1] = GetCellValue(cell);
                    }
                }

                return table;
            }
        }

        public DataTable Load(byte[] fileData, string tableName)
        {
            string tempFile = Path.GetTempFileName();

            try
            {
                fileSystem.WriteAllBytes(tempFile, fileData);
                return Load(tempFile, tableName);
            }
            finally
            {
                fileSystem.DeleteFile(tempFile);
            }
        }

        /// <summary>
        /// Treats null and whitespace-only cells as DBNull, so blank cells load as missing values
        /// instead of empty strings.
        /// </summary>
        private object GetCellValue(ExcelRangeBase cell)
        {
            if (cell.Value == null)
            {
                return DBNull.Value;
            }

            if (!string.IsNullOrEmpty(cell.Value.ToString().Trim()))
                return cell.Value;

            return DBNull.Value;
        }

        private static bool ColumnHeaderIsEmpty(int columnIndex, ExcelWorksheet worksheet)
        {
            return worksheet.Cells[1, columnIndex, 1, columnIndex].Text.Trim() == string.Empty;
        }

        private static bool RowIsEmpty(int rowNum, ExcelWorksheet worksheet, DataTable table)
        {
            return worksheet.Cells[rowNum, 1, rowNum, table.Columns.Count].All(x => x.Text.Trim() == string.Empty);
        }

        /// <summary>
        /// Collects the runtime types of the non-blank cells from row 2 to the end of the used
        /// range, past any blank row. For example, 3 and 4.5 (both double) give double; "a" and 3
        /// give object; a column with no values gives a distinct count of 0 and therefore object.
        /// </summary>
        private static Type GuessType(ExcelWorksheet ws, int column)
        {
            if (ws.Dimension.End.Row < 2)
            {
                return typeof(object);
            }

            Type[] types = ws.Cells[2, column, ws.Dimension.End.Row, column].Where(x => x.Value != null && !string.IsNullOrEmpty(x.Value.ToString()!.Trim())).Select(x => x.Value.GetType()).ToArray();

            // all the types have to be the same, otherwise return object
            if (types.Distinct().Count() != 1)
            {
                return typeof(object);
            }

            return types.First();
        }

        public string[] GetTableNames(string fileName)
        {
            using (var package = new ExcelPackage(new FileInfo(fileName)))
            {
                // Distinct guards against repeated names in the result.
                return (from x in package.Workbook.Worksheets select x.Name).Distinct().ToArray();
            }
        }

        public string[] GetTableNames(byte[] fileData)
        {
            string tempFile = Path.GetTempFileName();

            try
            {
                fileSystem.WriteAllBytes(tempFile, fileData);
                return GetTableNames(tempFile);
            }
            finally
            {
                fileSystem.DeleteFile(tempFile);
            }
        }
    }
}

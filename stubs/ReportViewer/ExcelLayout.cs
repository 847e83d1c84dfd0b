// Part of the ReportViewer stand-in (see LocalReport.cs): writes a laid-out report as an .xlsx
// workbook through EPPlus, one sheet with the parameters as name/value rows, then, each after an
// empty row, a text box's text as a row or a dataset as a title row, a bold header row and one row
// per data row; numbers stay numbers.

using OfficeOpenXml;

namespace Microsoft.Reporting.WinForms
{
    internal static class ExcelLayout
    {
        public static byte[] Write(ReportLayout layout)
        {
            using(var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("Report");
                var row = 1;
                foreach(var parameter in layout.Parameters)
                {
                    sheet.Cells[row, 1].Value = parameter.Key;
                    sheet.Cells[row, 2].Value = parameter.Value;
                    row++;
                }
                foreach(var item in layout.Items)
                {
                    row++;
                    var table = item as ReportTable;
                    if(table == null)
                    {
                        sheet.Cells[row++, 1].Value = item;
                        continue;
                    }
                    sheet.Cells[row++, 1].Value = table.Title;
                    for(var column = 0; column < table.Columns.Length; column++)
                        sheet.Cells[row, column + 1].Value = table.Columns[column];
                    if(table.Columns.Length > 0)
                        sheet.Cells[row, 1, row, table.Columns.Length].Style.Font.Bold = true;
                    row++;
                    foreach(var values in table.Rows)
                    {
                        for(var column = 0; column < values.Length; column++)
                            sheet.Cells[row, column + 1].Value = IsNumber(values[column]) ? values[column] : ReportTable.Format(values[column]);
                        row++;
                    }
                }
                return package.GetAsByteArray();
            }
        }

        private static bool IsNumber(object value)
        {
            return value is int || value is long || value is short || value is decimal || value is double || value is float;
        }
    }
}

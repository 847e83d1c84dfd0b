using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
    /// <summary>
    /// Fila de una tabla de importación (<see cref="CALVILIO.Stack.Implementation.Excel.Workbook"/>).
    /// </summary>
    public abstract class Row
    {
        // El número 2 se debe al offset de 1 por el índice que comienza desde cero y al de la cabecera.
        private const int EXCEL_ROW_OFFSET = 2;

        protected readonly DataRow row;

        protected Row(DataRow row)
        {
            this.row = row;
        }

        /// <summary>
        /// Example: the first data row has index 0 and is shown as spreadsheet row 2. IndexOf
        /// returns -1 for a row that is no longer in its table, which would give 1.
        /// </summary>
        public int RowIndex => row.Table.Rows.IndexOf(row) + EXCEL_ROW_OFFSET;
    }
}

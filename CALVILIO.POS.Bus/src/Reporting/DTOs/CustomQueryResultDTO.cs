/*
 * Bundles a custom query's result DataTable with its column and row style definitions.
 */
using System.Data;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class CustomQueryResultDTO
    {
        public CustomQueryResultDTO()
        {
            this.Columns = new CustomQueryColumnDTO[0];
            this.RowStyles = new CustomQueryRowStyleDTO[0];
            // Data starts null while the arrays start empty, so check Data before reading rows.
            this.Data = null;
        }

        public CustomQueryColumnDTO[] Columns { get; set; }

        public CustomQueryRowStyleDTO[] RowStyles { get; set; }

        public DataTable Data { get; set; }
    }
}

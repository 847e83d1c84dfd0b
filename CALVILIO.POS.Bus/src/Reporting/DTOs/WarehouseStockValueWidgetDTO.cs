/*
 * Stock value widget for one warehouse, with values for today, this month and this year plus the
 * warehouse id and name.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class WarehouseStockValueWidgetDTO
    {
        public WarehouseStockValueWidgetDTO()
        {
            WarehouseId = 0;
            WarehouseName = "";
            // The three period values start at zero. The DTO does not tie them together, so
            // ThisYear is not computed from the others.
            Today = decimal.Zero;
            ThisMonth = decimal.Zero;
            ThisYear = decimal.Zero;
        }

        public decimal Today { get; set; }
        public decimal ThisMonth { get; set; }
        public decimal ThisYear { get; set; }
        public int WarehouseId { get; set; }
        public string WarehouseName { get; set; }
    }
}

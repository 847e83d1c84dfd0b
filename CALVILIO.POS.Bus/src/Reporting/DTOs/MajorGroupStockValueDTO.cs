/*
 * Pairs a major group name with a stock value; both start empty or zero.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class MajorGroupStockValueDTO
    {
        public MajorGroupStockValueDTO()
        {
            MajorGroup = "";
            StockValue = decimal.Zero;
        }

        public string MajorGroup { get; set; }
        public decimal StockValue { get; set; }
    }
}

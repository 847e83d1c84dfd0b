/*
 * Holds stock value figures for today, this month and this year, each starting at zero.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class StockValueSummaryWidgetDTO
    {
        public StockValueSummaryWidgetDTO()
        {
            Today = 0M;
            ThisMonth = 0M;
            ThisYear = 0M;
        }

        public decimal Today { get; set; }
        public decimal ThisMonth { get; set; }
        public decimal ThisYear { get; set; }
    }
}

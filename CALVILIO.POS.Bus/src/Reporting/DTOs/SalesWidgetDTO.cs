/*
 * Holds sales amounts for today, this week, this month and this year, all starting at zero;
 * nothing here computes or checks them.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class SalesWidgetDTO
    {
        public SalesWidgetDTO()
        {
            Today = 0M;
            ThisWeek = 0M;
            ThisMonth = 0M;
            ThisYear = 0M;
        }

        public decimal Today { get; set; }
        public decimal ThisWeek { get; set; }
        public decimal ThisMonth { get; set; }
        public decimal ThisYear { get; set; }
    }
}

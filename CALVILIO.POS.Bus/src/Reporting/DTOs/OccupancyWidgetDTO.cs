/*
 * Holds occupancy widget figures: a whole-number percentage, ticket and guest counts, and a
 * pending amount, all starting at zero.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class OccupancyWidgetDTO
    {
        public OccupancyWidgetDTO()
        {
            Percentage = 0;
            Tickets = 0;
            Guests = 0;
            PendingAmount = decimal.Zero;
        }

        public int Percentage { get; set; }
        public int Tickets { get; set; }
        public int Guests { get; set; }
        public decimal PendingAmount { get; set; }
    }
}

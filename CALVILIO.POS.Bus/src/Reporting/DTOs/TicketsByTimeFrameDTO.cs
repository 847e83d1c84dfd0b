/*
 * Holds one business day's ticket count and net amount for one time frame and one workplace. It is
 * like the table companion rows per time frame, but without a companion count.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class TicketsByTimeFrameDTO
    {
        public TicketsByTimeFrameDTO()
        {
            BusinessDay = DateTime.MinValue;
            TimeFrameGroupId = 0;
            TimeFrameName = string.Empty;
            // TimeFrameIndex gives the frames an order apart from their names. Every field starts
            // at zero, empty or DateTime.MinValue.
            TimeFrameIndex = 0;
            TicketCount = 0;
            NetAmount = 0M;
            WorkplaceId = 0;
            WorkplaceName = string.Empty;
        }

        public DateTime BusinessDay { get; set; }
        public int TimeFrameGroupId { get; set; }
        public string TimeFrameName { get; set; }
        public int TicketCount { get; set; }
        public decimal NetAmount { get; set; }
        public int WorkplaceId { get; set; }
        public string WorkplaceName { get; set; }
        public int TimeFrameIndex { get; set; }
    }
}

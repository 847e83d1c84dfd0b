/*
 * Holds one business day's ticket count, table companion count and net amount for one time frame
 * and one workplace.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class TableCompanionsByTimeFrameDTO
    {
        public TableCompanionsByTimeFrameDTO()
        {
            BusinessDay = DateTime.MinValue;
            TimeFrameGroupId = 0;
            TimeFrameName = string.Empty;
            TicketCount = 0;
            TableCompanionsCount = 0;
            NetAmount = 0M;
            WorkplaceId = 0;
            WorkplaceName = string.Empty;
            // TimeFrameIndex is kept apart from TimeFrameName, so ordering frames by it does not
            // depend on their names. Every field starts at zero, empty or DateTime.MinValue.
            TimeFrameIndex = 0;
        }

        public DateTime BusinessDay { get; set; }
        public int TimeFrameGroupId { get; set; }
        public string TimeFrameName { get; set; }
        public int TicketCount { get; set; }
        public int TableCompanionsCount { get; set; }
        public decimal NetAmount { get; set; }
        public int WorkplaceId { get; set; }
        public string WorkplaceName { get; set; }
        public int TimeFrameIndex { get; set; }
    }
}

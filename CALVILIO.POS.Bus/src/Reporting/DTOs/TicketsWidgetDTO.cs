/*
 * Holds the ticket count, average ticket amount, average companion ticket amount, table companion
 * count and average ticket duration, all starting at zero.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class TicketsWidgetDTO
    {
        public TicketsWidgetDTO()
        {
            TicketCount = 0;
            AvgTicketAmount = 0M;
            AvgTableCompanionsTicketAmount = 0M;
            TableCompanionsCount = 0;
            AvgTicketDuration = 0M;
        }

        public int TicketCount { get; set; }
        public decimal AvgTicketAmount { get; set; }
        public decimal AvgTableCompanionsTicketAmount { get; set; }
        public int TableCompanionsCount { get; set; }
        /// <summary>
        /// The duration is a decimal here, unlike the whole-minute ints in the rows that average
        /// per sale center and per time frame.
        /// </summary>
        public decimal AvgTicketDuration { get; set; }
    }
}

/*
 * Holds one business day's ticket count, table companion count and net amount for one sale center.
 * The numbers start at zero, the name starts empty and BusinessDay starts at DateTime.MinValue.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class TableCompanionsBySaleCenterDTO
    {
        public TableCompanionsBySaleCenterDTO()
        {
            BusinessDay = DateTime.MinValue;
            SaleCenterId = 0;
            SaleCenterName = string.Empty;
            TicketCount = 0;
            TableCompanionsCount = 0;
            NetAmount = 0M;
        }

        public DateTime BusinessDay { get; set; }
        public int SaleCenterId { get; set; }
        public string SaleCenterName { get; set; }
        public int TicketCount { get; set; }
        public int TableCompanionsCount { get; set; }
        public decimal NetAmount { get; set; }
    }
}

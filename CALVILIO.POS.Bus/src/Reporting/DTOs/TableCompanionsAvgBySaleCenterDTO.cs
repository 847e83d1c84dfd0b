/*
 * Holds the average table companion count, the average companion net amount and the average ticket
 * duration for one sale center.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class TableCompanionsAvgBySaleCenterDTO
    {
        public TableCompanionsAvgBySaleCenterDTO()
        {
            SaleCenterId = 0;
            SaleCenterName = "";
            AvgTableCompanionCount = 0M;
            AvgTableCompanionNetAmount = 0M;
            AvgTicketDurationInMinutes = 0;
        }

        public int SaleCenterId { get; set; }
        public string SaleCenterName { get; set; }
        /// <summary>
        /// Both averages are nullable but start at 0M, so null appears only if a caller assigns it.
        /// The duration is a whole number of minutes and cannot be null.
        /// </summary>
        public decimal? AvgTableCompanionCount { get; set; }
        public decimal? AvgTableCompanionNetAmount { get; set; }
        public int AvgTicketDurationInMinutes { get; set; }
    }
}

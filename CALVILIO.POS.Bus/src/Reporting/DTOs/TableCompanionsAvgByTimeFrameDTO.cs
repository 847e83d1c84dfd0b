/*
 * Holds the average table companion count, the average companion net amount and the average ticket
 * duration for one time frame in a group.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class TableCompanionsAvgByTimeFrameDTO
    {
        public TableCompanionsAvgByTimeFrameDTO()
        {
            TimeFrameGroupId = 0;
            TimeFrameName = "";
            TimeFrameIndex = 0;
            AvgTableCompanionCount = 0M;
            AvgTableCompanionNetAmount = 0M;
            AvgTicketDurationInMinutes = 0;
        }

        public int TimeFrameGroupId { get; set; }
        public string TimeFrameName { get; set; }
        /// <summary>
        /// The nullable averages start at 0M rather than null. TimeFrameIndex gives an order for
        /// the frames that does not depend on TimeFrameName.
        /// </summary>
        public decimal? AvgTableCompanionCount { get; set; }
        public decimal? AvgTableCompanionNetAmount { get; set; }
        public int AvgTicketDurationInMinutes { get; set; }
        public int TimeFrameIndex { get; set; }
    }
}

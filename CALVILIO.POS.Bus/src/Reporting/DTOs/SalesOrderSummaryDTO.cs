/*
 * Summarises sales orders as counts of all, completed, pending and cancelled operations, plus
 * total net, pending and prepaid amounts, all starting at zero.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class SalesOrderSummaryDTO
    {
        public SalesOrderSummaryDTO()
        {
            OperationsCount = 0;
            CompletedOperationsCount = 0;
            PendinOperationsCount = 0;
            TotalNetAmount = 0M;
            PendingAmount = 0M;
            PrepayAmount = 0M;
            CancelledOperationsCount = 0M;
        }

        /// <summary>
        /// OperationsCount is stored as given; it is not summed here from the completed, pending
        /// and cancelled counts.
        /// </summary>
        public int OperationsCount { get; set; }
        public int CompletedOperationsCount { get; set; }
        public int PendinOperationsCount { get; set; }
        public decimal TotalNetAmount { get; set; }
        public decimal PendingAmount { get; set; }
        public decimal PrepayAmount { get; set; }
        public decimal CancelledOperationsCount { get; set; }
    }
}

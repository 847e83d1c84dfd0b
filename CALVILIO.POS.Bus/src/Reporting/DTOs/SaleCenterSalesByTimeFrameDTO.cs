/*
 * Holds one sale center's invoice count and net amount within one time frame of a time frame
 * group, with every field starting at zero or empty.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class SaleCenterSalesByTimeFrameDTO
    {
        public SaleCenterSalesByTimeFrameDTO()
        {
            SaleCenterId = 0;
            SaleCenterName = string.Empty;
            TimeFrameGroupId = 0;
            TimeFrameName = string.Empty;
            InvoiceCount = 0;
            NetAmount = 0M;
            // TimeFrameIndex is kept apart from TimeFrameName, so ordering rows by it does not
            // depend on the text of the names.
            TimeFrameIndex = 0;
        }

        public int SaleCenterId { get; set; }
        public string SaleCenterName { get; set; }
        public int TimeFrameGroupId { get; set; }
        public string TimeFrameName { get; set; }
        public int InvoiceCount { get; set; }
        public decimal NetAmount { get; set; }
        public int TimeFrameIndex { get; set; }
    }
}

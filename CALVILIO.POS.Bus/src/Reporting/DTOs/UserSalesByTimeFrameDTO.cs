/*
 * One row of user sales within a time frame: user, time frame group, name and index, an invoice
 * count and a net amount.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class UserSalesByTimeFrameDTO
    {
        public UserSalesByTimeFrameDTO()
        {
            UserId = 0;
            UserName = string.Empty;
            TimeFrameGroupId = 0;
            TimeFrameName = string.Empty;
            // TimeFrameIndex is set here but declared last among the properties. Initialisation
            // order has no effect on the values.
            TimeFrameIndex = 0;
            InvoiceCount = 0;
            NetAmount = decimal.Zero;
        }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public int TimeFrameGroupId { get; set; }
        public string TimeFrameName { get; set; }
        public int InvoiceCount { get; set; }
        /// <summary>
        /// Only a net figure is carried. There is no gross amount in this row.
        /// </summary>
        public decimal NetAmount { get; set; }
        public int TimeFrameIndex { get; set; }
    }
}

/*
 * Purchase totals for one customer: id, fiscal name, net and gross amounts, and a ticket count.
 * All are zero or empty on construction, and the two amounts are set independently.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class CustomerPurchasesDTO
    {
        public CustomerPurchasesDTO()
        {
            this.CustomerId = 0;
            this.CustomerFiscalName = string.Empty;
            this.NetPurchases = 0;
            this.GrossPurchases = 0;
            this.TicketCount = 0;
        }

        public int CustomerId { get; set; }
        public string CustomerFiscalName { get; set; }
        public decimal NetPurchases { get; set; }
        public decimal GrossPurchases { get; set; }
        public int TicketCount { get; set; }
    }
}

/*
 * Request naming a sales order by SalesOrderId, with a BuyerCustomerDTO. The id starts at 0 and
 * the customer starts as a new, non-null instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class ChangeSalesOrderCustomerRequest : AbstractMessage
    {
        public ChangeSalesOrderCustomerRequest()
        {
            this.SalesOrderId = 0;
            this.Customer = new BuyerCustomerDTO();
        }

        public int SalesOrderId { get; set; }
        public BuyerCustomerDTO Customer { get; set; }
    }
}

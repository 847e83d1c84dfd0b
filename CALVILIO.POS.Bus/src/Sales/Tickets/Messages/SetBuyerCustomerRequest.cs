/*
 * Request message that pairs a ticket id, defaulting to 0, with a BuyerCustomerDTO. The
 * constructor fills the customer object with a default instance, so Customer starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetBuyerCustomerRequest : AbstractMessage
    {
        public SetBuyerCustomerRequest()
        {
            TicketId = 0;
            Customer = new BuyerCustomerDTO();
        }

        public int TicketId { get; set; }
        public BuyerCustomerDTO Customer { get; set; }
    }
}

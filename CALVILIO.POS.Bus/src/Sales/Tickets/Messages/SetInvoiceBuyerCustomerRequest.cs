/*
 * Request message that pairs an invoice id, defaulting to 0, with a BuyerCustomerDTO. The
 * constructor pre-fills the customer with a default instance, so Customer is not null on
 * construction.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetInvoiceBuyerCustomerRequest : AbstractMessage
    {
        public SetInvoiceBuyerCustomerRequest()
        {
            InvoiceId = 0;
            Customer = new BuyerCustomerDTO();
        }

        public int InvoiceId { get; set; }
        public BuyerCustomerDTO Customer { get; set; }
    }
}

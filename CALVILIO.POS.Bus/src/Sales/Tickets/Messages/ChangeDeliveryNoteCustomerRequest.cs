/*
 * Request naming a delivery note and a BuyerCustomerDTO, which starts as a new instance. It has
 * the same shape ChangeSalesOrderCustomerRequest uses for orders.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class ChangeDeliveryNoteCustomerRequest: AbstractMessage
    {
        public ChangeDeliveryNoteCustomerRequest()
        {
            this.DeliveryNoteId = 0;
            this.Customer = new BuyerCustomerDTO();
        }

        public int DeliveryNoteId { get; set; }
        public BuyerCustomerDTO Customer { get; set; }
    }
}

/*
 * Request carrying two ids, one for the order and one for the delivery person, both starting at 0
 * when the sender leaves them unset.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class ChangeSalesOrderDeliveryPersonRequest: AbstractMessage
    {
        public ChangeSalesOrderDeliveryPersonRequest()
        {
            this.OrderId = 0;
            this.DeliveryPersonId = 0;
        }

        public int OrderId { get; set; }
        public int DeliveryPersonId { get; set; }
    }
}

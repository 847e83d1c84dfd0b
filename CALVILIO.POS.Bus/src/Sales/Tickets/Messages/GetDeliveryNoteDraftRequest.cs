/*
 * Request that names a ticket by integer id. TicketId defaults to 0 until the sender assigns it.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetDeliveryNoteDraftRequest : AbstractMessage
    {
        public GetDeliveryNoteDraftRequest()
        {
            this.TicketId = 0;
        }

        public int TicketId { get; set; }
    }
}

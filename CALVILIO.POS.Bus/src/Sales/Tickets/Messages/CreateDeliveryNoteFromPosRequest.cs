/*
 * Request pairing a ticket id with DeliveryNoteParamsFromPosDTO. TicketId starts at 0 and Params
 * starts as a new instance, so neither member is unset after construction.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CreateDeliveryNoteFromPosRequest: AbstractMessage
    {
        public CreateDeliveryNoteFromPosRequest()
        {
            this.TicketId = 0;
            this.Params = new DeliveryNoteParamsFromPosDTO();
        }

        public int TicketId { get; set; }
        public DeliveryNoteParamsFromPosDTO Params { get; set; }
    }
}

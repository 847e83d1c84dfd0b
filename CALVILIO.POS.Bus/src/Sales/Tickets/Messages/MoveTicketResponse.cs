/*
 * Response message returning a TicketDTO. It is pre-filled with a default instance, so Ticket is
 * not null after construction.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class MoveTicketResponse : AbstractMessage
    {
        public MoveTicketResponse()
        {
            Ticket = new TicketDTO();
        }

        public TicketDTO Ticket { get; set; }
    }
}

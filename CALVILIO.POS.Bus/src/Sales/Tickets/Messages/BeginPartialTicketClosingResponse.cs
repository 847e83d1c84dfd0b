/*
 * Response returning a TicketDTO. The constructor creates it empty, so Ticket starts non-null for
 * anyone reading the reply.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class BeginPartialTicketClosingResponse: AbstractMessage
    {
        public BeginPartialTicketClosingResponse()
        {
            this.Ticket = new TicketDTO();
        }

        public TicketDTO Ticket { get; set; }
    }
}

/*
 * Response returning a TicketDTO, created empty so Ticket starts non-null for readers of the
 * reply.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CompleteMenuResponse: AbstractMessage
    {
        public CompleteMenuResponse()
        {
            this.Ticket = new TicketDTO();
        }

        public TicketDTO Ticket { get; set; }
    }
}

/*
 * Reply returning a TicketDTO. The constructor creates an empty one, so Ticket is non-null until
 * the sender replaces it.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateNewOrGetUnusedTicketInLocationResponse : AbstractMessage
    {
        public CreateNewOrGetUnusedTicketInLocationResponse()
        {
            Ticket = new TicketDTO();
        }

        public TicketDTO Ticket { get; set; }
    }
}

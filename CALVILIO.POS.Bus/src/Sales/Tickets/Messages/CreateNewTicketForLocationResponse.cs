/*
 * Reply returning a TicketDTO, created empty in the constructor so Ticket is non-null on a new
 * message.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateNewTicketForLocationResponse : AbstractMessage
    {
        public CreateNewTicketForLocationResponse()
        {
            Ticket = new TicketDTO();
        }

        public TicketDTO Ticket { get; set; }
    }
}

/*
 * Request names a ticket by id and gives a text Name, empty by default. The response returns a
 * TicketDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTicketFriendlyNameRequest : AbstractMessage
    {
        public SetTicketFriendlyNameRequest()
        {
            TicketId = 0;
            Name = string.Empty;
        }

        public int TicketId { get; set; }
        public string Name { get; set; }
    }

    [TypeScriptMessage]
    public class SetTicketFriendlyNameResponse : AbstractMessage
    {
        public SetTicketFriendlyNameResponse()
        {
            // Preset to an empty TicketDTO so Ticket is not null after construction.
            Ticket = new TicketDTO();
        }

        public TicketDTO Ticket { get; set; }
    }
}

/*
 * Request holding a TicketLocationDTO. The constructor creates it empty, so a caller can fill
 * Location's fields without assigning the object first.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateNewTicketForLocationRequest : AbstractMessage
    {
        public CreateNewTicketForLocationRequest()
        {
            Location = new TicketLocationDTO();
        }

        public TicketLocationDTO Location { get; set; }
    }
}

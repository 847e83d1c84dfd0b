/*
 * Request carrying a TicketLocationDTO. The constructor creates it empty, so Location is non-null
 * on a new instance and its fields can be set directly.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateNewOrGetUnusedTicketInLocationRequest : AbstractMessage
    {
        public CreateNewOrGetUnusedTicketInLocationRequest()
        {
            Location = new TicketLocationDTO();
        }

        public TicketLocationDTO Location { get; set; }
    }
}

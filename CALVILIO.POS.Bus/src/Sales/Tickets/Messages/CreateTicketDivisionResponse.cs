/*
 * Reply carrying a TicketDivisionDTO. The constructor creates an empty one, so Division is
 * non-null on a new instance.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateTicketDivisionResponse : AbstractMessage
    {
        public CreateTicketDivisionResponse()
        {
            Division = new TicketDivisionDTO();
        }

        public TicketDivisionDTO Division { get; set; }
    }
}

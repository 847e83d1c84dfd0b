/*
 * Reply returning a TicketDTO, created empty in the constructor so Ticket is never null on a fresh
 * instance.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateTicketFromRefundResponse : AbstractMessage
    {
        public CreateTicketFromRefundResponse()
        {
            Ticket = new TicketDTO();
        }

        public TicketDTO Ticket { get; set; }
    }
}

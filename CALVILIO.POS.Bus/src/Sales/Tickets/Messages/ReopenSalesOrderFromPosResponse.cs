/*
 * Response message holding a TicketDTO. The constructor pre-fills it with a default instance, so a
 * new response does not carry a null Ticket.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class ReopenSalesOrderFromPosResponse : AbstractMessage
    {
        public ReopenSalesOrderFromPosResponse()
        {
            Ticket = new TicketDTO();
        }

        public TicketDTO Ticket { get; set; }
    }
}

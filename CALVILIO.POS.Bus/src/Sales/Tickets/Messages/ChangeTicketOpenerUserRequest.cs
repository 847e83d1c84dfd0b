/*
 * Request carrying a ticket id and a user id, each starting at 0 unless the sender sets it.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class ChangeTicketOpenerUserRequest: AbstractMessage
    {
        public ChangeTicketOpenerUserRequest()
        {
            this.TicketId = 0;
            this.UserId = 0;
        }

        public int TicketId { get; set; }
        public int UserId { get; set; }
    }
}

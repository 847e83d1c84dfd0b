/*
 * Request message with a ticket id, which defaults to 0, and a ReleasedByCurrentUser flag, which
 * defaults to false.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class ReleaseTicketRequest : AbstractMessage
    {
        public ReleaseTicketRequest()
        {
            TicketId = 0;
            ReleasedByCurrentUser = false;
        }

        public int TicketId { get; set; }
        public bool ReleasedByCurrentUser { get; set; }
    }
}

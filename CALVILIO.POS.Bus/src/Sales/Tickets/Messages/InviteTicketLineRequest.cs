/*
 * Request message that identifies one line of one ticket by TicketId and TicketLineId, both of
 * which start at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class InviteTicketLineRequest : AbstractMessage
    {
        public InviteTicketLineRequest()
        {
            TicketId = 0;
            TicketLineId = 0;
        }

        public int TicketId { get; set; }
        public int TicketLineId { get; set; }
    }
}

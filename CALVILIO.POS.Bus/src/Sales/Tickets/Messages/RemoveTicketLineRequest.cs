/*
 * Request message that identifies one ticket line by TicketId and TicketLineId, each left at 0 by
 * the constructor.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class RemoveTicketLineRequest : AbstractMessage
    {
        public RemoveTicketLineRequest()
        {
            TicketId = 0;
            TicketLineId = 0;
        }

        public int TicketId { get; set; }
        public int TicketLineId { get; set; }
    }

}

/*
 * Request carrying only a ticket id, which starts at 0 when the sender does not set it.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class BlockTicketByPosRequest : AbstractMessage
    {
        public BlockTicketByPosRequest()
        {
            this.TicketId = 0;
        }
        public int TicketId { get; set; }
    }
}

/*
 * Request naming two tickets, the closing one and the original, by separate ids that both start at
 * 0.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CancelClosingTicketRequest : AbstractMessage
    {
        public CancelClosingTicketRequest()
        {
            this.ClosingTicketId = 0;
            this.OriginalTicketId = 0;
        }
        public int ClosingTicketId { get; set; }
        public int OriginalTicketId { get; set; }
    }
}

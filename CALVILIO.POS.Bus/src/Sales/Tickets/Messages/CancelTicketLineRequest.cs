/*
 * Request naming a ticket line by TicketId and TicketLineId, with a Reason string. The ids start
 * at 0 and Reason starts as an empty string.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CancelTicketLineRequest : AbstractMessage
    {
        public CancelTicketLineRequest()
        {
            this.TicketId = 0;
            this.TicketLineId = 0;
            this.Reason = "";
        }
        public int TicketId { get; set; }
        public int TicketLineId { get; set; }
        public string Reason { get; set; }
    }
}

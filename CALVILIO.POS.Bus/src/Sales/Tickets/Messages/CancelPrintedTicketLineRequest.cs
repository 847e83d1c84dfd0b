/*
 * Request naming a ticket line by TicketId and TicketLineId, with a free-text Reason. It has the
 * same shape and defaults as CancelTicketLineRequest.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CancelPrintedTicketLineRequest : AbstractMessage
    {
        public CancelPrintedTicketLineRequest()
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

/*
 * Request message identifying a ticket line by TicketId and TicketLineId, both defaulting to 0. It
 * also carries a Reason string that starts empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class RemovePrintedTicketLineRequest : AbstractMessage
    {
        public RemovePrintedTicketLineRequest()
        {
            TicketId = 0;
            TicketLineId = 0;
            Reason = "";
        }

        public int TicketId { get; set; }
        public int TicketLineId { get; set; }
        public string Reason { get; set; }
    }

}

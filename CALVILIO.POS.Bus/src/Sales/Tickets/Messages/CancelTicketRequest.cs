/*
 * Request naming a ticket, with a Reason string and a CancellationType. Type defaults to UnPaid
 * when a sender sets only the id and the reason.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Ordering;
using System;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CancelTicketRequest : AbstractMessage
    {
        public CancelTicketRequest()
        {
            this.TicketId = 0;
            this.Reason = string.Empty;
            this.Type = CancellationType.UnPaid;
        }

        public int TicketId { get; set; }
        public string Reason { get; set; }
        public CancellationType Type { get; set; }
    }
}

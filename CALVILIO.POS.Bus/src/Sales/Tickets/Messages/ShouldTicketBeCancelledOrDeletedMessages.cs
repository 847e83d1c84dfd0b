/*
 * Query keyed by a single TicketId. Its response carries one boolean, Should, which is false by
 * default.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class ShouldTicketBeCancelledOrDeletedRequest : AbstractMessage
    {
        public ShouldTicketBeCancelledOrDeletedRequest()
        {
            TicketId = 0;
        }

        public int TicketId { get; set; }
    }

    [TypeScriptMessage]
    public class ShouldTicketBeCancelledOrDeletedResponse : AbstractMessage
    {
        public ShouldTicketBeCancelledOrDeletedResponse()
        {
            Should = false;
        }

        public bool Should { get; set; }
    }
}

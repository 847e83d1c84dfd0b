/*
 * Request message carrying a single ticket id, which defaults to 0 until the sender sets it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class RemoveTicketLoyaltyInfoRequest : AbstractMessage
    {
        public RemoveTicketLoyaltyInfoRequest()
        {
            TicketId = 0;
        }

        public int TicketId { get; set; }
    }
}

/*
 * Query about one ticket line, addressed by ticket and line ids, both 0 by default. The response
 * answers with a single ShouldAsk flag that starts false.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class ShouldAskBeforeNotifyQuantityChangedRequest : AbstractMessage
    {
        public ShouldAskBeforeNotifyQuantityChangedRequest()
        {
            TicketId = 0;
            TicketLineId = 0;
        }

        public int TicketId { get; set; }
        public int TicketLineId { get; set; }
    }

    [TypeScriptMessage]
    public class ShouldAskBeforeNotifyQuantityChangedResponse : AbstractMessage
    {
        public ShouldAskBeforeNotifyQuantityChangedResponse()
        {
            ShouldAsk = false;
        }

        public bool ShouldAsk { get; set; }
    }
}

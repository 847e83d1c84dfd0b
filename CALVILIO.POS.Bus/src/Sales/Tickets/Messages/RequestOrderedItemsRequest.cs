/*
 * Request message with an array of ticket ids, which starts empty rather than null, and a
 * PreparationOrderId that defaults to 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class RequestOrderedItemsRequest : AbstractMessage
    {
        public RequestOrderedItemsRequest()
        {
            TicketIds = new int[0];
            PreparationOrderId = 0;
        }

        public int[] TicketIds { get; set; }
        public int PreparationOrderId { get; set; }
    }
}

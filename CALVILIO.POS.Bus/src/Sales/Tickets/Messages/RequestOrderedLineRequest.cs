/*
 * Request message pointing at one line of one ticket through TicketId and LineId, both of which
 * start at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class RequestOrderedLineRequest : AbstractMessage
    {
        public RequestOrderedLineRequest()
        {
            TicketId = 0;
            LineId = 0;
        }

        public int TicketId { get; set; }
        public int LineId { get; set; }
    }
}

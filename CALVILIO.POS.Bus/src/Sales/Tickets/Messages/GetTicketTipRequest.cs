/*
 * Request message holding one ticket id, left at 0 by the constructor until the sender assigns it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class GetTicketTipRequest : AbstractMessage
    {
        public GetTicketTipRequest()
        {
            TicketId = 0;
        }

        public int TicketId { get; set; }
    }
}

/*
 * Request message with a single ticket id that defaults to 0 until the sender fills it in.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class GetTicketServiceChargeRequest : AbstractMessage
    {
        public GetTicketServiceChargeRequest()
        {
            TicketId = 0;
        }

        public int TicketId { get; set; }
    }
}

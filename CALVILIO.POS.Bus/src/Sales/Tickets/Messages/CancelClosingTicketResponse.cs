/*
 * Response with no members of its own beyond what AbstractMessage holds.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CancelClosingTicketResponse : AbstractMessage
    {
        public CancelClosingTicketResponse()
        {
        }
    }
}

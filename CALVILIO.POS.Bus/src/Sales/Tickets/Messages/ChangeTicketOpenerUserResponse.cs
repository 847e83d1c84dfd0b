/*
 * Response adding no fields of its own to AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class ChangeTicketOpenerUserResponse : AbstractMessage
    {
        public ChangeTicketOpenerUserResponse()
        {
        }
    }
}

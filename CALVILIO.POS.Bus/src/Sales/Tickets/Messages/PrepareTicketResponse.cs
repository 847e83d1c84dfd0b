/*
 * Response message that declares no members besides its empty constructor.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class PrepareTicketResponse : AbstractMessage
    {
        public PrepareTicketResponse()
        {
        }
    }
}

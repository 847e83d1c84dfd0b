/*
 * Request carrying only a ticket id, which starts at 0 unless set.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CompleteMenuRequest : AbstractMessage
    {
        public CompleteMenuRequest()
        {
            this.TicketId = 0;
        }

        public int TicketId { get; set; }
    }
}

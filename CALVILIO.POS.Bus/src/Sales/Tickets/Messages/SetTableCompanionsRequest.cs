/*
 * Request message with a ticket id, defaulting to 0, and a nullable int TableCompanions. Because
 * TableCompanions starts null rather than 0, an unset value can be told apart from 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTableCompanionsRequest : AbstractMessage
    {
        public SetTableCompanionsRequest()
        {
            TicketId = 0;
            TableCompanions = null;
        }

        public int TicketId { get; set; }
        public int? TableCompanions { get; set; }
    }
}

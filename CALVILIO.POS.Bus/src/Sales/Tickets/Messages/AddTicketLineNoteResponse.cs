/*
 * Carries no data of its own beyond what AbstractMessage provides, and its constructor sets
 * nothing.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class AddTicketLineNoteResponse : AbstractMessage
    {
        public AddTicketLineNoteResponse()
        {
        }
    }
}

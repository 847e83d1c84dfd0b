/*
 * Response adding no fields to AbstractMessage, and its constructor is empty.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CancelPrintedTicketLineResponse : AbstractMessage
    {
        public CancelPrintedTicketLineResponse()
        {
        }
    }
}

/*
 * Empty reply to PrintTicketRequest; it adds no fields to AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class PrintTicketResponse : AbstractMessage
    {
        public PrintTicketResponse()
        {
        }
    }
}

/*
 * Response adding no fields to those AbstractMessage defines.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CloseTicketFromTablePaymentResponse : AbstractMessage
    {
        public CloseTicketFromTablePaymentResponse()
        {
        }
    }
}

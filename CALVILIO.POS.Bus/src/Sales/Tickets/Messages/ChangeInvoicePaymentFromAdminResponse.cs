/*
 * Response with no fields of its own. Unlike its request, its attribute does not set IsBlocking.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class ChangeInvoicePaymentFromAdminResponse : AbstractMessage
    {
        public ChangeInvoicePaymentFromAdminResponse()
        {
        }
    }
}

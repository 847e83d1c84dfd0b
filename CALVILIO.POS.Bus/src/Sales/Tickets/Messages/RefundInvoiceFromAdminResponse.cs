/*
 * Response message with no fields of its own beyond the members it inherits from AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class RefundInvoiceFromAdminResponse : AbstractMessage
    {
        public RefundInvoiceFromAdminResponse()
        {
        }
    }
}

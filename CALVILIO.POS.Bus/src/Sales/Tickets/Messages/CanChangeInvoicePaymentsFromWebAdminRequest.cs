/*
 * Request carrying one invoice id, which starts at 0. Unlike CanChangeInvoicePaymentRequest, its
 * attribute does not set IsBlocking.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CanChangeInvoicePaymentsFromWebAdminRequest : AbstractMessage
    {
        public CanChangeInvoicePaymentsFromWebAdminRequest()
        {
            this.InvoiceId = 0;
        }

        public int InvoiceId { get; set; }
    }
}

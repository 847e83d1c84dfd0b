/*
 * Request carrying one invoice id, which starts at 0. Its TypeScriptMessage attribute sets
 * IsBlocking to true, unlike most messages in this set.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage(IsBlocking = true)]
    public class CanChangeInvoicePaymentRequest : AbstractMessage
    {
        public CanChangeInvoicePaymentRequest()
        {
            this.InvoiceId = 0;
        }
        public int InvoiceId { get; set; }
    }
}

/*
 * Asks whether the invoice named by InvoiceId has already been refunded. InvoiceId starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class HasAlreadyBeenRefundedRequest : AbstractMessage
    {
        public HasAlreadyBeenRefundedRequest()
        {
            InvoiceId = 0;
        }

        public int InvoiceId { get; set; }
    }
}

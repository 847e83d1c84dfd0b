/*
 * Request to print coupons for the invoice named by InvoiceId, which starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class PrintCouponsForInvoiceRequest : AbstractMessage
    {
        public PrintCouponsForInvoiceRequest()
        {
            InvoiceId = 0;
        }

        public int InvoiceId { get; set; }
    }
}

/*
 * Request for the cash amount refundable from one invoice, identified by InvoiceId. InvoiceId
 * defaults to 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    [TypeScriptMessage]
    public class GetLastCashAmountToRefundFromInvoiceRequest : AbstractMessage
    {
        public GetLastCashAmountToRefundFromInvoiceRequest()
        {
            InvoiceId = 0;
        }

        public int InvoiceId { get; set; }
    }
}

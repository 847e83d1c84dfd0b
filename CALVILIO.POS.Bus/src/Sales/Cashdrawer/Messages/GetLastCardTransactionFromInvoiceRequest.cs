/*
 * Request for the card transactions of one invoice, identified by InvoiceId. InvoiceId defaults to
 * 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    public class GetLastCardTransactionFromInvoiceRequest : AbstractMessage
    {
        public GetLastCardTransactionFromInvoiceRequest()
        {
            InvoiceId = 0;
        }

        public int InvoiceId { get; set; }
    }
}

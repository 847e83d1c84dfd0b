/*
 * Request and response pair. The request names an invoice by integer id and the response returns
 * PaymentDTO entries.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetOriginalInvoicePaymentsToRefundRequest : AbstractMessage
    {
        public GetOriginalInvoicePaymentsToRefundRequest()
        {
            // InvoiceId defaults to 0 until the sender assigns it.
            InvoiceId = 0;
        }

        public int InvoiceId { get; set; }
    }

    [TypeScriptMessage]
    public class GetOriginalInvoicePaymentsToRefundResponse : AbstractMessage
    {
        public GetOriginalInvoicePaymentsToRefundResponse()
        {
            // Payments starts as a zero-length array, so a response that is never filled holds an
            // empty list rather than null.
            this.Payments = new PaymentDTO[0];
        }

        public PaymentDTO[] Payments { get; set; }
    }
}

/*
 * Request and response pair. The request names an invoice by integer id and the response returns
 * DocumentPaymentDTO entries.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetInvoiceDocumentPaymentsRequest : AbstractMessage
    {
        public GetInvoiceDocumentPaymentsRequest()
        {
            // InvoiceId defaults to 0 until the sender assigns it.
            InvoiceId = 0;
        }

        public int InvoiceId { get; set; }
    }

    [TypeScriptMessage]
    public class GetInvoiceDocumentPaymentsResponse : AbstractMessage
    {
        public GetInvoiceDocumentPaymentsResponse()
        {
            // Payments starts as a zero-length array, so an unfilled response holds an empty list
            // rather than null.
            Payments = new DocumentPaymentDTO[0];
        }

        public DocumentPaymentDTO[] Payments { get; set; }
    }
}

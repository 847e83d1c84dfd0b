using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    /// <summary>
    /// <see cref="GetInvoicePaymentsRequest"/>
    /// </summary>
    [TypeScriptMessage]
    public class GetInvoicePaymentsRequest : AbstractMessage
    {
        /// <summary>
        /// default constructor
        /// </summary>
        public GetInvoicePaymentsRequest() : base() {
            // Zero is the unset default; set it to the invoice whose payments are wanted.
            InvoiceId = 0;
        }
        /// <summary>
        /// Invoice Id to search the related payments
        /// </summary>
        [TypeScriptMessage]
        public int InvoiceId { get; set; }
    }

    /// <summary>
    /// <see cref="GetInvoicePaymentsRequest"/>
    /// </summary>
    [TypeScriptMessage]
    public class GetInvoicePaymentsResponse : AbstractMessage
    {
        /// <summary>
        /// default constructor
        /// </summary>
        public GetInvoicePaymentsResponse() : base() {
            // Empty array, not null, when the invoice has no payments.
            Payments = [];
        }
        /// <summary>
        /// Related payments of the requested invoice id
        /// </summary>
        [TypeScriptMessage]
        public DocumentPaymentDTO[] Payments { get; set; }
    }
}

/*
 * Request naming one invoice, with a NewPayments array of PaymentDTO that starts empty. The ticket
 * variant takes an array of ticket ids instead.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CheckRequiredCustomerForInvoiceRequest : AbstractMessage
    {
        public CheckRequiredCustomerForInvoiceRequest()
        {
            this.InvoiceId = 0;
            this.NewPayments = new PaymentDTO[0];
        }

        public int InvoiceId { get; set; }
        public PaymentDTO[] NewPayments { get; set; }
    }
}

/*
 * Request naming an invoice, with InvoiceParamsFromAdminDTO. It is marked IsBlocking while its
 * response is not, and Params starts as a new, non-null instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage(IsBlocking = true)]
    public class ChangeInvoicePaymentFromAdminRequest: AbstractMessage
    {
        public ChangeInvoicePaymentFromAdminRequest()
        {
            this.InvoiceId = 0;
            this.Params = new InvoiceParamsFromAdminDTO();
        }

        public int InvoiceId { get; set; }
        public InvoiceParamsFromAdminDTO Params { get; set; }
    }
}

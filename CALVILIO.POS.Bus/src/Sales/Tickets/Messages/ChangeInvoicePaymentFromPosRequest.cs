/*
 * Request naming an invoice, with InvoiceParamsFromPosDTO, as the POS-side counterpart of the
 * admin request. It is likewise marked IsBlocking, and Params starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage(IsBlocking = true)]
    public class ChangeInvoicePaymentFromPosRequest: AbstractMessage
    {
        public ChangeInvoicePaymentFromPosRequest()
        {
            this.InvoiceId = 0;
            this.Params = new InvoiceParamsFromPosDTO();
        }

        public int InvoiceId { get; set; }
        public InvoiceParamsFromPosDTO Params { get; set; }
    }
}

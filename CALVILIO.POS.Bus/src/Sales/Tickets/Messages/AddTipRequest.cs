/*
 * Request naming an invoice by id and one TipPaymentDTO. InvoiceId starts at 0 and Tip starts as a
 * new, non-null instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class AddTipRequest : AbstractMessage
    {
        public AddTipRequest()
        {
            this.InvoiceId = 0;
            this.Tip = new TipPaymentDTO();
        }
        public int InvoiceId { get; set; }
        public TipPaymentDTO Tip { get; set; }
    }
}

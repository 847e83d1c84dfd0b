/*
 * Response wrapping a CanChangeInvoicePaymentResultDTO that the constructor creates empty. Like
 * its request, it is marked IsBlocking, so the pair matches.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage(IsBlocking = true)]
    public class CanChangeInvoicePaymentResponse : AbstractMessage
    {
        public CanChangeInvoicePaymentResponse()
        {
            this.Result = new CanChangeInvoicePaymentResultDTO();
        }

        public CanChangeInvoicePaymentResultDTO Result { get; set; }
    }
}

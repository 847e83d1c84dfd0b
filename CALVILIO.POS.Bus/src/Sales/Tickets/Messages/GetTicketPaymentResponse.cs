/*
 * Carries one payment as a PaymentDTO. The constructor pre-fills it with a default instance, so a
 * new response does not start with a null Payment.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class GetTicketPaymentResponse : AbstractMessage
    {
        public GetTicketPaymentResponse()
        {
            Payment = new PaymentDTO();
        }

        public PaymentDTO Payment { get; set; }
    }
}

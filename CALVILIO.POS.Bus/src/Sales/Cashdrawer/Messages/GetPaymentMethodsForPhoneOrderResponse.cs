/*
 * Response that lists the payment methods allowed for phone orders. The array is empty by default,
 * not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    [TypeScriptMessage]
    public class GetPaymentMethodsForPhoneOrderResponse : AbstractMessage
    {
        public GetPaymentMethodsForPhoneOrderResponse()
        {
            Methods = new PaymentMethodDTO[]{};
        }

        public PaymentMethodDTO[] Methods { get; set; }
    }
}

/*
 * Response that lists the payment methods allowed for a sale. The array is empty by default, not
 * null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    [TypeScriptMessage]
    public class GetPaymentMethodsForSaleResponse : AbstractMessage
    {
        public GetPaymentMethodsForSaleResponse()
        {
            Methods = new PaymentMethodDTO[]{};
        }

        public PaymentMethodDTO[] Methods { get; set; }
    }
}

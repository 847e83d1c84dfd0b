/*
 * Request with no fields that asks for the payment methods allowed for a sale.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    [TypeScriptMessage]
    public class GetPaymentMethodsForSaleRequest : AbstractMessage
    {
    }
}

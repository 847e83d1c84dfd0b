/*
 * Reply to a coupon print request for a sales order. It adds no fields to AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class PrintCouponsForSalesOrderResponse : AbstractMessage
    {
        public PrintCouponsForSalesOrderResponse()
        {
        }
    }
}

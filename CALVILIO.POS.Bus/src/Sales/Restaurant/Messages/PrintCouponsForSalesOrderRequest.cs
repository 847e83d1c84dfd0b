/*
 * Request to print coupons for the sales order named by SalesOrderId, which starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class PrintCouponsForSalesOrderRequest : AbstractMessage
    {
        public PrintCouponsForSalesOrderRequest()
        {
            SalesOrderId = 0;
        }

        public int SalesOrderId { get; set; }
    }
}

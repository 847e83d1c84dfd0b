/*
 * Request message holding one sales order id, which stays 0 until the sender assigns a value.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class RejectSalesOrderRequest : AbstractMessage
    {
        public RejectSalesOrderRequest()
        {
            SalesOrderId = 0;
        }

        public int SalesOrderId { get; set; }
    }
}

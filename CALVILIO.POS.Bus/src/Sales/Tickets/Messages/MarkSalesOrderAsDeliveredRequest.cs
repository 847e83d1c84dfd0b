/*
 * Request message carrying one sales order id, which defaults to 0 when the sender leaves it
 * unset.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class MarkSalesOrderAsDeliveredRequest : AbstractMessage
    {
        public MarkSalesOrderAsDeliveredRequest()
        {
            SalesOrderId = 0;
        }

        public int SalesOrderId { get; set; }
    }
}

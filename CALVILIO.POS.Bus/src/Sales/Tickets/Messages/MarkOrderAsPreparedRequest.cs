/*
 * Request message with a single sales order id, which defaults to 0 until the sender sets it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class MarkOrderAsPreparedRequest : AbstractMessage
    {
        public MarkOrderAsPreparedRequest()
        {
            SalesOrderId = 0;
        }

        public int SalesOrderId { get; set; }
    }
}

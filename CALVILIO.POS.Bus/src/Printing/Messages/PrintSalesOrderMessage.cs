/*
 * Request and response pair for printing a sales order by OrderId, which starts at 0. The response
 * adds no properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class PrintSalesOrderRequest : AbstractMessage
    {
        public PrintSalesOrderRequest()
        {
            OrderId = 0;            
        }

        public int OrderId { get; set; }
    }

    [TypeScriptMessage]
    public class PrintSalesOrderResponse : AbstractMessage
    {
    }
}

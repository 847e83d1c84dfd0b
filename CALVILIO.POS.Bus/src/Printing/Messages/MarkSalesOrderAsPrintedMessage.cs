/*
 * Request and response pair that marks a sales order as printed by its SalesOrderId. The response
 * adds no properties to AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class MarkSalesOrderAsPrintedRequest : AbstractMessage
    {
        public MarkSalesOrderAsPrintedRequest()
        {
            SalesOrderId = 0;
        }

        public int SalesOrderId { get; set; }
    }

    [TypeScriptMessage]
    public class MarkSalesOrderAsPrintedResponse : AbstractMessage
    {
    }
}

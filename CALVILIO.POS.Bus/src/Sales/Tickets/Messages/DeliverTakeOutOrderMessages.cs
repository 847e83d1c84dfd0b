/*
 * Request and response pair. The request names a sales order by integer id, which defaults to 0.
 * The response adds no members beyond AbstractMessage.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class DeliverTakeOutOrderRequest : AbstractMessage
    {
        public DeliverTakeOutOrderRequest()
        {
            this.SalesOrderId = 0;
        }

        public int SalesOrderId { get; set; }
    }

    [TypeScriptMessage]
    public class DeliverTakeOutOrderResponse : AbstractMessage
    {
        public DeliverTakeOutOrderResponse()
        {
        }
    }
}

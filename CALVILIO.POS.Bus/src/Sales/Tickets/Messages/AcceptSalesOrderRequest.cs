/*
 * Carries the id of the sales order to accept; a new instance holds order id 0 until the sender
 * sets it.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class AcceptSalesOrderRequest : AbstractMessage
    {
        public AcceptSalesOrderRequest()
        {
            SalesOrderId = 0;
        }

        public int SalesOrderId { get; set; }
    }
}

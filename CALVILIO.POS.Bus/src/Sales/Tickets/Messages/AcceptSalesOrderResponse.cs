/*
 * Reply to the accept-sales-order request; it declares no members of its own beyond the base
 * message type.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class AcceptSalesOrderResponse : AbstractMessage
    {
        public AcceptSalesOrderResponse()
        {
        }
    }
}

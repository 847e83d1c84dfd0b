/*
 * Bus request to reopen a sales order identified only by its id, which defaults to zero.
 */
using CALVILIO.POS.Bus.Common.Messages;

using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class ReopenSalesOrderRequest : AbstractMessage
    {
        public ReopenSalesOrderRequest()
        {
            SalesOrderId = 0;
        }

        [ProtoMember(1)]
        public int SalesOrderId { get; set; }
    }
}

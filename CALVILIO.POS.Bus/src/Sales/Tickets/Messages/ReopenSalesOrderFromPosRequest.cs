/*
 * Request message naming a sales order by id, which defaults to 0. It also carries a
 * ReopenSalesOrderParamsFromPosDTO that starts as a default instance rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class ReopenSalesOrderFromPosRequest : AbstractMessage
    {
        public ReopenSalesOrderFromPosRequest()
        {
            SalesOrderId = 0;
            Params = new ReopenSalesOrderParamsFromPosDTO();
        }

        public int SalesOrderId { get; set; }
        public ReopenSalesOrderParamsFromPosDTO Params { get; set; }
    }
}

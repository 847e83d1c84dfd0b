/*
 * Request message with a sales order id, defaulting to 0, and a nullable int TableCompanions that
 * starts null. This keeps an unset value distinguishable from 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetSalesOrderTableCompanionsRequest : AbstractMessage
    {
        public SetSalesOrderTableCompanionsRequest()
        {
            SalesOrderId = 0;
            TableCompanions = null;
        }

        public int SalesOrderId { get; set; }
        public int? TableCompanions { get; set; }
    }
}

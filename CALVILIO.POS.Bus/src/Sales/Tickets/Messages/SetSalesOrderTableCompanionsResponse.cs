/*
 * Response message that adds no fields to what AbstractMessage already defines.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetSalesOrderTableCompanionsResponse : AbstractMessage
    {
        public SetSalesOrderTableCompanionsResponse()
        {
        }
    }
}

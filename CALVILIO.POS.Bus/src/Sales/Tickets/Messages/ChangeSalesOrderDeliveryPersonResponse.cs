/*
 * Response with no fields of its own beyond those AbstractMessage defines.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class ChangeSalesOrderDeliveryPersonResponse : AbstractMessage
    {
        public ChangeSalesOrderDeliveryPersonResponse()
        {
        }
    }
}

/*
 * Response message with no fields of its own and no TypeScriptMessage attribute.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    public class PrepareDataForOrderingTestResponse : AbstractMessage
    {
        public PrepareDataForOrderingTestResponse()
        {
        }
    }
}

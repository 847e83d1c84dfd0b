/*
 * Response message that adds no fields beyond those inherited from AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class MarkOrderAsPreparedResponse : AbstractMessage
    {
        public MarkOrderAsPreparedResponse()
        {
        }
    }
}

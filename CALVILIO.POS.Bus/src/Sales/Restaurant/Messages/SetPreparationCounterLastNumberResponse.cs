/*
 * Reply to setting the preparation counter's last number. It adds no fields to AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class SetPreparationCounterLastNumberResponse : AbstractMessage
    {
        public SetPreparationCounterLastNumberResponse()
        {
        }
    }
}

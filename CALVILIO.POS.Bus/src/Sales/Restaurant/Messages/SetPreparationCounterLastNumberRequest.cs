/*
 * Request to set the last number of the preparation counter to LastNumber, which starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class SetPreparationCounterLastNumberRequest : AbstractMessage
    {
        public SetPreparationCounterLastNumberRequest()
        {
            LastNumber = 0;
        }

        public int LastNumber { get; set; }
    }
}

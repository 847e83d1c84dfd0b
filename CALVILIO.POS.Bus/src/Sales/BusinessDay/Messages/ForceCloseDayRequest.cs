/*
 * Request to force-close the day for the listed POS ids. The list starts as an empty array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.BusinessDay.Messages
{
    [TypeScriptMessage]
    public class ForceCloseDayRequest : AbstractMessage
    {
        public ForceCloseDayRequest()
        {
            PosIds = new int[] { };
        }

        public int[] PosIds { get; set; }
    }
}

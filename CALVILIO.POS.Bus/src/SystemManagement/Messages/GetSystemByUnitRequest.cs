/*
 * Request message naming one unit by UnitId, which starts at 0 until the sender sets it.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSystemByUnitRequest : PosMessages.AbstractMessage
    {
        public GetSystemByUnitRequest()
        {
            // default values
            this.UnitId = 0;
        }

        public int UnitId { get; set; }
    }
}

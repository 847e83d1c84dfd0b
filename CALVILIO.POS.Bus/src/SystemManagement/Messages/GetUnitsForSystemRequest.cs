/*
 * Request message carrying one SomId, an integer that starts at 0 until the sender sets it.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetUnitsForSystemRequest : PosMessages.AbstractMessage
    {
        public GetUnitsForSystemRequest()
        {
            // default values
            this.SomId = 0;
        }

        public int SomId { get; set; }
    }
}

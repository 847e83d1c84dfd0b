/*
 * Request message with one integer Id, set to 0 by its constructor.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeletePosGroupRequest : AbstractMessage
    {
        public CanDeletePosGroupRequest()
        {
            Id = 0;
        }

        public int Id { get; set; }
    }
}

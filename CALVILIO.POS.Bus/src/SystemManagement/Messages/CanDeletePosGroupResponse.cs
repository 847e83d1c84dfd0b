/*
 * Response message with a lone CanBeDeleted flag that the constructor sets false.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeletePosGroupResponse : AbstractMessage
    {
        public CanDeletePosGroupResponse()
        {
            CanBeDeleted = false;
        }

        public bool CanBeDeleted { get; set; }
    }
}

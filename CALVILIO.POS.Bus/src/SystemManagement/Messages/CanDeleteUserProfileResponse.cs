/*
 * Response message with CanBeDeleted, false by default, and a Reason string that the constructor
 * starts empty instead of null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteUserProfileResponse : AbstractMessage
    {
        public CanDeleteUserProfileResponse()
        {
            CanBeDeleted = false;
            Reason = string.Empty;
        }

        public bool CanBeDeleted { get; set; }
        public string Reason { get; set; }
    }
}

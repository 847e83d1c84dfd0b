/*
 * Response message with a CanBeDeleted flag and a Reason string, defaulted by the constructor to
 * false and an empty string.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteUserResponse : AbstractMessage
    {
        public CanDeleteUserResponse()
        {
            CanBeDeleted = false;
            Reason = string.Empty;
        }

        public bool CanBeDeleted { get; set; }
        public string Reason { get; set; }
    }
}

/*
 * Response message giving one CanBeDeleted flag, false by default, and one Reason string, empty by
 * default, for the whole request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteUsersResponse : AbstractMessage
    {
        public CanDeleteUsersResponse()
        {
            CanBeDeleted = false;
            Reason = string.Empty;
        }

        public bool CanBeDeleted { get; set; }
        public string Reason { get; set; }
    }
}

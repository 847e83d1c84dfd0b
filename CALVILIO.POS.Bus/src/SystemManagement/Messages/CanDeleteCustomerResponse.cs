/*
 * Response message with CanBeDeleted, false after construction, and a Reason string initialised to
 * empty instead of null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteCustomerResponse : AbstractMessage
    {
        public CanDeleteCustomerResponse()
        {
            CanBeDeleted = false;
            Reason = string.Empty;
        }

        public bool CanBeDeleted { get; set; }
        public string Reason { get; set; }
    }
}

/*
 * Response message with CanBeDeleted, false by default, and Reason, empty by default, both set in
 * the constructor.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteSaleCenterResponse : AbstractMessage
    {
        public CanDeleteSaleCenterResponse()
        {
            CanBeDeleted = false;
            Reason = string.Empty;
        }

        public bool CanBeDeleted { get; set; }
        public string Reason { get; set; }
    }
}

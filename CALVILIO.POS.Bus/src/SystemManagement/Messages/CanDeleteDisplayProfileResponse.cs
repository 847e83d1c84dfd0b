/*
 * Response message with one CanBeDeleted flag; its constructor sets false, so the default answer
 * is that deletion is not allowed.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteDisplayProfileResponse : AbstractMessage
    {
        public CanDeleteDisplayProfileResponse()
        {
            CanBeDeleted = false;
        }

        public bool CanBeDeleted { get; set; }
    }
}

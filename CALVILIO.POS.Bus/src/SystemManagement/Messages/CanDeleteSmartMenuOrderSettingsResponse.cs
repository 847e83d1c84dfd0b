/*
 * Response message with CanBeDeleted and Reason; the constructor sets false and an empty string,
 * so an unfilled reply answers no without null text.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteSmartMenuOrderSettingsResponse : AbstractMessage
    {
        public CanDeleteSmartMenuOrderSettingsResponse()
        {
            CanBeDeleted = false;
            Reason = string.Empty;
        }

        public bool CanBeDeleted { get; set; }
        public string Reason { get; set; }
    }
}

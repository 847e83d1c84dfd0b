/*
 * Response message with one IsValid flag, set false by the constructor, so an unfilled reply
 * counts as a failed confirmation.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class ConfirmUserPasswordResponse : AbstractMessage
    {
        public ConfirmUserPasswordResponse()
        {
            IsValid = false;
        }

        public bool IsValid { get; set; }
    }
}

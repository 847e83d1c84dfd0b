/*
 * Request message carrying a UserPassword string, which the constructor sets to an empty string
 * rather than null until the sender fills it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class ConfirmUserPasswordRequest : AbstractMessage
    {
        public ConfirmUserPasswordRequest()
        {
            UserPassword = string.Empty;
        }

        public string UserPassword { get; set; }
    }
}

/*
 * Response message reporting whether the credentials are valid, false by default, with an
 * ErrorMessage string that starts empty rather than null.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class VerifyAdyenCredentialsResponse : PosMessages.AbstractMessage
    {
        public VerifyAdyenCredentialsResponse()
        {
			// default values
			AreValid = false;
			ErrorMessage = string.Empty;
		}

        public bool AreValid { get; set; }
        public string ErrorMessage { get; set; }
    }
}

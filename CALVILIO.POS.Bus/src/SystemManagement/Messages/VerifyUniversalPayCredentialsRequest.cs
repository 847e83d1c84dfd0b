/*
 * Request message carrying a Merchant string and a Key string, flagged IsBlocking; both start as
 * empty strings, so neither is null on a fresh instance.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class VerifyUniversalPayCredentialsRequest : PosMessages.AbstractMessage
    {
        public VerifyUniversalPayCredentialsRequest()
        {
			// default values
			Merchant = string.Empty;
			Key = string.Empty;
		}

        public string Merchant { get; set; }
        public string Key { get; set; }
    }
}

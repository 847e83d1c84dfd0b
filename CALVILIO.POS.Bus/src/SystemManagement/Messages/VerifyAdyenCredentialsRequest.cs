/*
 * Request message carrying Adyen account settings as five strings, flagged IsBlocking on its
 * attribute.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class VerifyAdyenCredentialsRequest : PosMessages.AbstractMessage
    {
        public VerifyAdyenCredentialsRequest()
        {
			// default values
			MerchantAccount = string.Empty;
			// Every string starts empty, not null, so a receiver can detect a missing value by
			// checking for an empty string alone.
			ApiKey = string.Empty;
			ClientKey = string.Empty;
			GoogleMerchantId = string.Empty;
			Store = string.Empty;
		}

        public string MerchantAccount { get; set; }
        public string ApiKey { get; set; }
        public string ClientKey { get; set; }
		public string GoogleMerchantId { get; set; }
        public string Store { get; set; }
    }
}

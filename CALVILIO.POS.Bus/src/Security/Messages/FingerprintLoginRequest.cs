/*
 * Asks to log in the user with the given id after a fingerprint match, with a fallback language
 * code.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class FingerprintLoginRequest : AbstractMessage
    {
        public FingerprintLoginRequest()
        {
            UserId = 0;
            DefaultLanguageCode = "";
        }

        public int UserId { get; set; }

        public string DefaultLanguageCode { get; set; }
    }
}

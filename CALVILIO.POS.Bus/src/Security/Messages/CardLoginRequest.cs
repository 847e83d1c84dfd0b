/*
 * Asks to log in with a card number, passing the language code to fall back on; both start as
 * empty strings.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class CardLoginRequest : AbstractMessage
    {
        public CardLoginRequest()
        {
            CardNumber = string.Empty;
            DefaultLanguageCode = "";
        }

        public string CardNumber { get; set; }

        public string DefaultLanguageCode { get; set; }
    }
}

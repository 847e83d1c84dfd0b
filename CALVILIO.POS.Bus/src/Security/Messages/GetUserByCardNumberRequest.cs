/*
 * Asks for the user linked to a card number, which starts as an empty string.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class GetUserByCardNumberRequest : AbstractMessage
    {
        public GetUserByCardNumberRequest()
        {
            CardNumber = string.Empty;
        }

        public string CardNumber { get; set; }
    }
}

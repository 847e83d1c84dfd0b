/*
 * Reply to a card login: a session, a success flag and an error text. A new instance reads as a
 * failure with an empty session and no message.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using DTOs;
    using POS.Common;

    [TypeScriptMessage]
    public class CardLoginResponse : AbstractMessage
    {
        public CardLoginResponse()
        {
            Session = new SessionDTO();
            // False by default, so the sender must set it to report a login that succeeded.
            Success = false;
            ErrorMessage = string.Empty;
        }

        public SessionDTO Session { get; set; }

        public bool Success { get; set; }

        /// <summary>
        /// Used to describe error if Success == false
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}

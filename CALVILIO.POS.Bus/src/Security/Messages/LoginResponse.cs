/*
 * Reply to a password login with a session, a success flag and an error text. A new instance reads
 * as a failure with an empty session.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using DTOs;
    using POS.Common;

    [TypeScriptMessage]
    public class LoginResponse : AbstractMessage
    {
        public LoginResponse()
        {
            Session = new SessionDTO();
            // False until set, so a sender that fills only Session still reports failure.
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

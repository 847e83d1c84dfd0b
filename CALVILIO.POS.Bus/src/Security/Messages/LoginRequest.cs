/*
 * Asks to log in with a user name and password, carrying a fallback language code, flags to
 * restore the previous session and to be remembered, and a notification token. Strings start empty
 * and both flags false.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class LoginRequest : AbstractMessage
    {
        public LoginRequest()
        {
            UserName = string.Empty;
            UserPassword = string.Empty;
            DefaultLanguageCode = "";
            // Both flags start false, so a plain request neither restores a session nor is
            // remembered.
            RestorePreviousSession = false;
            RememberMe = false;
            NotificationToken = string.Empty;
        }

        public string UserName { get; set; }

        public string UserPassword { get; set; }

        public string DefaultLanguageCode { get; set; }

        public bool RestorePreviousSession { get; set; }

        public bool RememberMe { get; set; }

        /// <summary>
        /// Token of the client for notifications; the matching logout and unregister requests carry
        /// the same kind of value.
        /// </summary>
        public string NotificationToken { get; set; }
    }
}

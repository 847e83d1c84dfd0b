/*
 * Asks to log out, passing the client's notification token, which starts empty.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class LogoutRequest : AbstractMessage
    {
        public LogoutRequest()
        {
            NotificationToken = "";
        }

        public string NotificationToken { get; set; }
    }
}

/*
 * Asks to drop one notification token, which starts as an empty string.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class UnregisterNotificationTokenRequest : AbstractMessage
    {
        public UnregisterNotificationTokenRequest()
        {
            NotificationToken = "";
        }

        public string NotificationToken { get; set; }
    }
}

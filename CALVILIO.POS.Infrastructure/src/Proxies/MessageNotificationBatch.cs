/*
 * Holds an array of message notifications, empty by default rather than null, and applies one set
 * of credentials to each message through SetCredentials.
 */
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.Proxies
{
    public class MessageNotificationBatch : IMessageWithCredentials
    {
        public MessageNotificationBatch()
        {
            Messages = new MessageNotification[0];
        }

        public MessageNotification[] Messages { get; set; }

        public void SetCredentials(MessageCredentials credentials)
        {
            Messages.Each(x => x.SetCredentials(credentials));
        }
    }
}

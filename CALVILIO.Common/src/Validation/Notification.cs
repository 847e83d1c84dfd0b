/*
 * Collects validation messages tagged with a property name; a Notification is valid while it holds
 * none, and callers read messages per property or all together.
 */
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.Common.Validation
{
    public class Notification
    {
        private readonly List<NotificationMessage> messages;

        public Notification()
        {
            messages = new List<NotificationMessage>();
        }

        public bool IsValid => messages.Count == 0;

        /// <summary>
        /// Returns the internal list itself, not a copy.
        /// </summary>
        public IEnumerable<NotificationMessage> GetAllMessages()
        {
            return messages;
        }

        /// <summary>
        /// Exact, case-sensitive name match; no match gives an empty array, in the order messages
        /// were added.
        /// </summary>
        public string[] GetMessagesForProperty(string propertyName)
        {
            return messages.Where(m => m.PropertyName == propertyName).Select(m => m.MessageText).ToArray();
        }

        public string JoinMessagesForProperty(string propertyName)
        {
            return JoinMessagesForProperty(propertyName, global::System.Environment.NewLine);
        }
        /// <summary>
        /// Two messages "A" and "B" with separator ", " give "A, B"; no messages give an empty
        /// string.
        /// </summary>
        public string JoinMessagesForProperty(string propertyName, string separator)
        {
            return string.Join(separator, GetMessagesForProperty(propertyName));
        }

        /// <summary>
        /// A null property name or text fails the NotificationMessage constructor's Require checks.
        /// </summary>
        public void AddMessage(string propertyName, string messageText)
        {
            messages.Add(new NotificationMessage(propertyName, messageText));
        }
    }

    /// <summary>
    /// One message text bound to a property name; both must be non-null and stay fixed after
    /// construction.
    /// </summary>
    public class NotificationMessage
    {
        private readonly string messageText;
        private readonly string propertyName;

        public NotificationMessage(string propertyName, string messageText)
        {
            DBC.Check.Require(propertyName != null, "propertyName debe ser != null");
            DBC.Check.Require(messageText != null, "messageText debe ser != null");

            this.propertyName = propertyName;
            this.messageText = messageText;
        }

        public string PropertyName => propertyName;

        public string MessageText => messageText;
    }
}

/*
 * Holds a list of property-name and message pairs, with equality that compares the message arrays
 * through the StrictEquals extension.
 */
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class NotificationDTO
    {
        public NotificationDTO()
        {
            Messages = [];
        }

        public NotificationMessageDTO[] Messages { get; set; }

        public bool Equals(NotificationDTO obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // NotificationMessageDTO overrides no Equals, so StrictEquals decides what counts as a
            // matching message.
            return obj.Messages.StrictEquals(this.Messages);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(NotificationDTO)) return false;
            return Equals((NotificationDTO)obj);
        }

        public override int GetHashCode()
        {
            // Hashes by array length only, so notifications with the same message count share a
            // hash, and a null array hashes to 0.
            return (Messages == null ? 0 : Messages.Length);
        }
    }

    public class NotificationMessageDTO
    {
        public NotificationMessageDTO()
        {
            PropertyName = string.Empty;
            MessageText = string.Empty;
        }
        public string PropertyName { get; set; }
        public string MessageText { get; set; }
    }
}

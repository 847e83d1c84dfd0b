/*
 * A notification carrying a subject, binary content, type and format, given a fresh Guid and a
 * creation time truncated to seconds at construction. Equality is by Id once Id is positive and by
 * reference before that. The hash code is computed once and cached, so it stays fixed for the
 * object's lifetime.
 */
using System;
using CALVILIO.Common;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Infrastructure.Proxies
{
    public class MessageNotification : Notification, IWithIdentity
    {
        private int? hashCode;

        public MessageNotification()
        {
            Id = 0;
            Guid = Guid.NewGuid();
            Subject = "";
            CreationDate = SystemTime.NowTruncToSeconds();
            Content = new byte[0];
            Type = MessageType.Unknown;
            Format = MessageFormat.PlainText;
        }

        public virtual int Id { get; set; }
        public virtual Guid Guid { get; set; }
        public virtual string Subject { get; set; }
        public virtual DateTime CreationDate { get; set; }
        public virtual byte[] Content { get; set; }
        public virtual MessageType Type { get; set; }
        public virtual MessageFormat Format { get; set; }

        public virtual bool Equals(MessageNotification messageNotification)
        {
            if (messageNotification == null) return false;
            if (GetType() != messageNotification.GetType()) return false;
            // Objects of the same runtime type with Id 0 equal only themselves. Two distinct
            // instances that both have Id 5 are equal.
            return Id > 0 ? Id == messageNotification.Id : ReferenceEquals(this, messageNotification);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            return Equals(obj as MessageNotification);
        }

        public override int GetHashCode()
        {
            // Cached on first call. With Id 7 the hash comes from "MessageNotification/7"; with Id
            // 0 it is random. Setting Id later does not change it.
            if (!hashCode.HasValue)
            {
                hashCode = Id != 0 ? string.Format("{0}/{1}", GetType().Name, Id).GetHashCode() : Guid.NewGuid().GetHashCode();
            }
            return hashCode.Value;
        }
    }
}

/*
 * Describes a saved audit query: a name, the event types it selects, and a read-only flag.
 * Identity rests only on OriginalName, so two queries with different Name or Events but the same
 * OriginalName are equal and hash alike.
 */
namespace CALVILIO.POS.Bus.Security.DTOs
{
    using CALVILIO.Common.Extensions;

    public class AuditQueryDTO
    {
        public AuditQueryDTO()
        {
            OriginalName = string.Empty;
            Name = string.Empty;
            Events = new AuditEventTypeDTO[0];
            // A new query starts read-only.
            IsReadOnly = true;
        }

        /// <summary>
        /// Used to track changes on database
        /// </summary>
        public string OriginalName { get; set; }

        public string Name { get; set; }

        public AuditEventTypeDTO[] Events { get; set; }

        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Compares OriginalName only; Name, Events and IsReadOnly play no part.
        /// </summary>
        public bool Equals(AuditQueryDTO other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return object.Equals(other.OriginalName, OriginalName);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact type check, so subclasses never compare equal to an AuditQueryDTO.
            if (obj.GetType() != typeof(AuditQueryDTO))
            {
                return false;
            }

            return Equals((AuditQueryDTO)obj);
        }

        public override int GetHashCode()
        {
            // Hashes only OriginalName to stay consistent with Equals; changing OriginalName after
            // storing the object in a hashed collection changes its hash.
            return OriginalName.GetHashCode();
        }

        public override string ToString()
        {
            // Shows Name first and OriginalName in parentheses, for example Name "Ventas" and
            // OriginalName "Sales" give "Query: Ventas (Sales)".
            return "Query: {0} ({1})".FormatWith(Name, OriginalName);
        }
    }
}

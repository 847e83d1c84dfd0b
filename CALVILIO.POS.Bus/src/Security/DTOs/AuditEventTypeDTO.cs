/*
 * Names one audit event type by id and description, with value equality over both fields.
 */
namespace CALVILIO.POS.Bus.Security.DTOs
{
    public class AuditEventTypeDTO
    {
        public AuditEventTypeDTO()
        {
            Id = 0;
            Description = string.Empty;
        }

        public int Id { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// string.Equals is ordinal and case-sensitive, and two null descriptions count as equal.
        /// </summary>
        protected bool Equals(AuditEventTypeDTO other)
        {
            return Id == other.Id && string.Equals(Description, other.Description);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a base instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((AuditEventTypeDTO)obj);
        }

        public override int GetHashCode()
        {
            // Mixes Id times 397 with the description hash; a null Description adds 0, matching
            // the null-tolerant Equals.
            return (Id * 397) ^ (Description != null ? Description.GetHashCode() : 0);
        }
    }
}

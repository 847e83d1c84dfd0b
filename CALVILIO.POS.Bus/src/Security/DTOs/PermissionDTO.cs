/*
 * Names one permission by description, application and id, with value equality over all three.
 */
namespace CALVILIO.POS.Bus.Security.DTOs
{
    using POS.Common.Security;

    public class PermissionDTO
    {
        public PermissionDTO()
        {
            Description = string.Empty;
            Application = string.Empty;
            Id = 0;
        }

        public string Description { get; set; }

        public string Application { get; set; }

        public int Id { get; set; }

        protected bool Equals(PermissionDTO other)
        {
            // All three must match; string.Equals is ordinal and treats two nulls as equal.
            return string.Equals(Description, other.Description) && string.Equals(Application, other.Application) && Id == other.Id;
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
            // Exact runtime type match is required, so derived instances are never equal to a base
            // instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((PermissionDTO)obj);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the multiply by 397 wrap around on overflow instead of throwing.
            // Fields are folded in order Description, Application, Id, so swapping two values
            // gives a different hash.
            unchecked
            {
                int hashCode = (Description != null ? Description.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Application != null ? Application.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Id;
                return hashCode;
            }
        }
    }
}

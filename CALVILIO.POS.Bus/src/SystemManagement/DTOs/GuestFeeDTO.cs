/*
 * Names a guest fee format by id and name, plus a product name. Equality and hashing use only
 * FormatId and FormatName, so ProductName never affects them. ProductName is not set in the
 * constructor and starts null.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class GuestFeeDTO
    {
        public GuestFeeDTO()
        {
            FormatId = 0;
            FormatName = string.Empty;
        }

        public int FormatId { get; set; }

        public string FormatName { get; set; }

        public string ProductName { get; set; }

        public bool Equals(GuestFeeDTO other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return other.FormatId == FormatId && Equals(other.FormatName, FormatName);

        }

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Requires the exact type GuestFeeDTO, so a derived instance never matches.
            if (obj.GetType() != typeof(GuestFeeDTO))
                return false;

            return Equals((GuestFeeDTO)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example: FormatId 2 with a null FormatName gives (2 * 397) ^ 0 = 794.
                return (FormatId * 397) ^ (FormatName != null ? FormatName.GetHashCode() : 0);
            }
        }

    }
}

/*
 * Carries a postal address as four strings and gives it value equality, so separate instances with
 * the same text compare equal and hash alike. The object override only screens null, identity and
 * exact type, then hands off to the typed Equals for the field comparison.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class AddressDTO
    {
        public AddressDTO()
        {
            City = "";
            Region = "";
            Street = "";
            ZipCode = "";
        }

        public string City { get; set; }
        public string Region { get; set; }
        public string Street { get; set; }
        public string ZipCode { get; set; }

        public bool Equals(AddressDTO obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The two-argument Equals here is the static object.Equals. Two nulls match; otherwise
            // strings compare by exact, case-sensitive value.
            return Equals(obj.City, City) && Equals(obj.Region, Region) && Equals(obj.Street, Street) && Equals(obj.ZipCode, ZipCode);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(AddressDTO)) return false;
            return Equals((AddressDTO)obj);
        }

        public override int GetHashCode()
        {
            // Folds the fields in order, counting null as 0 and letting overflow wrap: ((City*397
            // ^ Region)*397 ^ Street)*397 ^ ZipCode.
            unchecked
            {
                int result = (City != null ? City.GetHashCode() : 0);
                result = (result * 397) ^ (Region != null ? Region.GetHashCode() : 0);
                result = (result * 397) ^ (Street != null ? Street.GetHashCode() : 0);
                result = (result * 397) ^ (ZipCode != null ? ZipCode.GetHashCode() : 0);
                return result;
            }
        }
    }
}

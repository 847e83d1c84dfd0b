/*
 * Holds a latitude and longitude pair as decimals with value equality. A new instance is (0, 0),
 * so every unset location equals every other.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class AddressLocationDTO
    {
        public AddressLocationDTO()
        {
            Latitude = 0;
            Longitude = 0;
        }

        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }

        protected bool Equals(AddressLocationDTO other)
        {
            // Decimal == compares numeric value, so 1.0m and 1.00m match.
            return Latitude == other.Latitude && Longitude == other.Longitude;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Compares runtime types, so both sides must be exactly the same class.
            if (obj.GetType() != GetType()) return false;
            return Equals((AddressLocationDTO)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (Latitude.GetHashCode() * 397) ^ Longitude.GetHashCode();
            }
        }
    }
}

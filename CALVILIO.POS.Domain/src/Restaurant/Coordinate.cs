/*
 * A latitude and longitude pair held as mutable decimals, defaulting to 0 and 0, and compared and
 * hashed by value.
 */
namespace CALVILIO.POS.Domain.Restaurant
{
    public class Coordinate
    {
        public Coordinate(){
            this.Latitude = 0m;
            this.Longitude = 0m;
        }

        public Coordinate(decimal latitude, decimal longitude)
        {
            this.Latitude = latitude;
            this.Longitude = longitude;
        }

        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }

        protected bool Equals(Coordinate other)
        {
            // Decimal equality is numeric, so 1.0m and 1.00m count as equal.
            return this.Latitude == other.Latitude && this.Longitude == other.Longitude;
        }

        public override bool Equals(object obj)
        {
            if (null == obj)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((Coordinate)obj);
        }

        public override int GetHashCode()
        {
            // Decimal hashes agree for numerically equal values such as 1.0m and 1.00m, which
            // keeps hashing consistent with Equals; both fields are settable, so the hash changes
            // if either one is changed.
            return (this.Latitude.GetHashCode() * 397) ^ this.Longitude.GetHashCode();
        }
    }
}

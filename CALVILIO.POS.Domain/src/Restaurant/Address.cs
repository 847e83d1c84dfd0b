namespace CALVILIO.POS.Domain.Restaurant
{
    using CALVILIO.Common.DBC;

    /// <summary>
    /// Encapsula las propiedades de una dirección y se asegura de que no son <c>null</c>.
    /// </summary>
    public class Address
    {
        /// <summary>
        /// Ciudad.
        /// </summary>
        private readonly string city;

        /// <summary>
        /// Región.
        /// </summary>
        private readonly string region;

        /// <summary>
        /// Calle.
        /// </summary>
        private readonly string street;

        /// <summary>
        /// Código postal.
        /// </summary>
        private readonly string zipCode;

        /// <summary>
        /// Constructor para NHibernate.
        /// </summary>
        internal Address()
        {
            // Every field starts as an empty string so the non-null rule also holds for instances
            // built through this constructor, and GetHashCode never dereferences null.
            this.street = this.city = this.region = this.zipCode = string.Empty;
        }

        /// <summary>
        /// Constructor de la clase.
        /// </summary>
        /// <param name="street">Calle; debe ser distinto de <c>null</c>.</param>
        /// <param name="city">Ciudad; debe ser distinto de <c>null</c>.</param>
        /// <param name="region">Región; debe ser distinto de <c>null</c>.</param>
        /// <param name="zipCode">Código postal; debe ser distinto de <c>null</c>.</param>
        public Address(string street, string city, string region, string zipCode)
        {
            // All four parts must be non-null because GetHashCode calls GetHashCode on each field
            // and would throw on null; empty strings are accepted.
            Check.Require(street != null);
            Check.Require(city != null);
            Check.Require(region != null);
            Check.Require(zipCode != null);

            this.street = street;
            this.city = city;
            this.region = region;
            this.zipCode = zipCode;
        }

        /// <summary>
        /// Dirección.
        /// </summary>
        public string Street
        {
            get { return this.street; }
        }

        /// <summary>
        /// Ciudad.
        /// </summary>
        public string City
        {
            get { return this.city; }
        }

        /// <summary>
        /// Región.
        /// </summary>
        public string Region
        {
            get { return this.region; }
        }

        /// <summary>
        /// Código postal.
        /// </summary>
        public string ZipCode
        {
            get { return this.zipCode; }
        }

        /// <summary>
        /// Comprueba si son iguales.
        /// </summary>
        /// <param name="other">Dirección con la que comparar.</param>
        /// <returns>Devuelve <c>true</c> si son iguales, en caso contrario, <c>false</c>.</returns>
        public bool Equals(Address other)
        {
            if (object.ReferenceEquals(null, other))
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Two addresses are equal when all four fields match as strings. These are the same
            // fields GetHashCode mixes, so equal addresses hash equally.
            return object.Equals(other.city, this.city) && object.Equals(other.region, this.region) 
                && object.Equals(other.street, this.street) && object.Equals(other.zipCode, this.zipCode);
        }

        /// <summary>
        /// Comprueba si son iguales.
        /// </summary>
        /// <param name="obj">Objeto con el que comparar.</param>
        /// <returns>Devuelve <c>true</c> si son iguales, en caso contrario, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(null, obj))
            {
                return false;
            }

            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type match is required, so an instance of a subclass never equals an
            // Address, and Equals stays symmetric.
            if (obj.GetType() != typeof(Address))
            {
                return false;
            }

            return this.Equals((Address)obj);
        }

        /// <summary>
        /// Calcula el código hash.
        /// </summary>
        /// <returns>Código hash.</returns>
        public override int GetHashCode()
        {
            // Each step multiplies by 397 and XORs the next field hash. With hash values a, b, c
            // and d the result is ((a*397^b)*397^c)*397^d, wrapping on overflow in the default
            // unchecked context.
            int result = this.city.GetHashCode();
            result = (result * 397) ^ this.region.GetHashCode();
            result = (result * 397) ^ this.street.GetHashCode();
            result = (result * 397) ^ this.zipCode.GetHashCode();
            return result;
        }
    }
}

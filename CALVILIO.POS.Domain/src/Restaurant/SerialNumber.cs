using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Restaurant
{
    /// <summary>
    /// Número de serie de un documento.
    /// </summary>
    public class SerialNumber
    {
        private readonly string serieName;
        private readonly int number;

        private SerialNumber()
        {
            //NHibernate
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serieName">Nombre de la serie dentro de un tipo de documento.</param>
        /// <param name="number">Número del documento dentro de la serie indicada.</param>
        public SerialNumber(string serieName, int number)
        {
            // A serial number always has a non-empty series name and a number from 1 up.
            Check.Require(!string.IsNullOrEmpty(serieName), "El nombre de la serie no puede ser nulo o vacío");
            Check.Require(number > 0, "number debe ser > 0");
            this.serieName = serieName;
            this.number = number;
        }

        /// <summary>
        /// Nombre de la serie dentro del tipo de documento.
        /// </summary>
        public string SerieName { get { return serieName; } }
        /// <summary>
        /// Número dentro de la serie.
        /// </summary>
        public int Number { get { return number; } }

        public bool Equals(SerialNumber other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Names are compared with ordinal, case-sensitive string equality.
            return Equals(other.serieName, serieName) && other.number == number;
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
            // Exact type match, consistent with the typed Equals.
            if (obj.GetType() != typeof (SerialNumber))
            {
                return false;
            }
            return Equals((SerialNumber) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked, so the multiplication wraps on overflow. It is built from the same
                // two fields as Equals.
                return (serieName.GetHashCode()*397) ^ number;
            }
        }
        
        public override string ToString()
        {
            // Series "A" with number 12 renders as "A-12".
            return string.Format("{0}-{1}", SerieName, Number);
        }
    }
}

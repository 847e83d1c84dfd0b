/*
 * Holds a name and data pair that cannot change after construction and gives it value equality.
 * Two instances are equal when they have the same runtime type and ordinal-equal name and data
 * strings. The hash is built from the same two fields, so it stays consistent with Equals.
 */
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class Fingerprint
    {
        public readonly string name;
        private readonly string data;

        #region Constructors

        /// <summary>
        ///     Constructor de la clase.
        /// </summary>
        public Fingerprint()
        {
            name = "";
            data = "";
        }

        public Fingerprint(string name, string data)
        {
            // Only this constructor enforces non-empty values; the parameterless one yields an
            // instance whose name and data are both empty strings.
            Check.Require(!string.IsNullOrEmpty(name), "Debe indicar un nombre para la huella");
            Check.Require(!string.IsNullOrEmpty(data), "Debe indicar el contenido de la huella");

            this.name = name;
            this.data = data;
        }

        #endregion


        #region Properties

        public string Name
        {
            get { return name; }
        }

        public string Data
        {
            get { return data; }
        }

        #endregion

        #region Equality Members

        protected bool Equals(Fingerprint other)
        {
            return string.Equals(name, other.name) && string.Equals(data, other.data);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact runtime type match is required, so an instance of a derived type never
            // equals a base instance even when both fields match.
            if (obj.GetType() != GetType())
                return false;
            return Equals((Fingerprint) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiply by 397 wrap on overflow instead of throwing, and a
                // null field contributes 0.
                return ((name != null ? name.GetHashCode() : 0)*397) ^ (data != null ? data.GetHashCode() : 0);
            }
        }

        #endregion
    }
}

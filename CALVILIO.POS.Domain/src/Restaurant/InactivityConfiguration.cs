namespace CALVILIO.POS.Domain.Restaurant
{
    /// <summary>
    ///     Configuración de inactividad para un usuario relacionado con la perdida de sesión.
    /// </summary>
    public class InactivityConfiguration
    {
        /// <summary>
        ///     Constructor de la clase.
        /// </summary>
        public InactivityConfiguration()
        {
            // Defaults: the inactivity logout is off, with a 30-minute threshold in place for when
            // it is enabled.
            Enabled = false;
            Minutes = 30;
        }

        #region Public Properties

        /// <summary>
        ///     Activado o no lo está.
        /// </summary>
        public virtual bool Enabled { get; set; }

        /// <summary>
        ///     Minutos que necesita el sistema para considerar que no hay actividad.
        /// </summary>
        public virtual int Minutes { get; set; }

        #endregion

        #region Equality Methods

        protected bool Equals(InactivityConfiguration other)
        {
            return Enabled == other.Enabled && Minutes == other.Minutes;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match. A derived instance never equals a base one, even
            // with the same values.
            if (obj.GetType() != GetType()) return false;
            return Equals((InactivityConfiguration) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Minutes is an int, so its own value serves as its hash.
                return (Enabled.GetHashCode()*397) ^ Minutes;
            }
        }

        #endregion
    }
}

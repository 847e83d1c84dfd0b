namespace CALVILIO.POS.Domain.Restaurant
{
    /// <summary>
    ///     Opciones que necesita la impresora maestra
    /// </summary>
    public class MasterPrinterOptions
    {
        private string name;

        /// <summary>
        ///     Constructor de la clase
        /// </summary>
        public MasterPrinterOptions()
        {
            // Defaults: every section is included except the bar.
            name = string.Empty;
            IncludeBar = false;
            IncludeCold = true;
            IncludeDessert = true;
            IncludeKitchen = true;
            IncludeWarm = true;
        }

        #region Public Properties

        /// <summary>
        ///     Nombre de la impresora
        /// </summary>
        public string Name
        {
            // Readers always get a string, because a null assigned here reads back as empty.
            get { return name ?? string.Empty; }
            set { name = value; }
        }

        /// <summary>
        ///     Indica si incluye la barra en la impresión
        /// </summary>
        public bool IncludeBar { get; set; }

        /// <summary>
        ///     Indica si incluye la cocina en la impresión
        /// </summary>
        public bool IncludeKitchen { get; set; }

        /// <summary>
        ///     Indica si incluye lo frios en la impresión
        /// </summary>
        public bool IncludeCold { get; set; }

        /// <summary>
        ///     Indica si incluye los calientes en la impresión
        /// </summary>
        public bool IncludeWarm { get; set; }

        /// <summary>
        ///     Indica si incluye los postres en la impresión
        /// </summary>
        public bool IncludeDessert { get; set; }

        #endregion

        #region Equality Methods

        public bool Equals(MasterPrinterOptions other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // This compares the raw field, not Name. A name set to null and one set to empty
            // therefore do not compare equal, even though both read back as empty.
            return Equals(other.name, name)
                && other.IncludeBar.Equals(IncludeBar) && other.IncludeKitchen.Equals(IncludeKitchen)
                && other.IncludeCold.Equals(IncludeCold) && other.IncludeWarm.Equals(IncludeWarm)
                && other.IncludeDessert.Equals(IncludeDessert);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Only the exact type is accepted, so derived instances never compare equal through
            // this overload.
            if (obj.GetType() != typeof (MasterPrinterOptions))
                return false;

            return Equals((MasterPrinterOptions) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same raw field and five flags as Equals, with unchecked wraparound on
                // the 397 multiplications.
                var result = name != null ? name.GetHashCode() : 0;
                result = (result*397) ^ IncludeBar.GetHashCode();
                result = (result*397) ^ IncludeKitchen.GetHashCode();
                result = (result*397) ^ IncludeCold.GetHashCode();
                result = (result*397) ^ IncludeWarm.GetHashCode();
                result = (result*397) ^ IncludeDessert.GetHashCode();
                return result;
            }
        }

        #endregion
    }
}

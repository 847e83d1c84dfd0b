namespace CALVILIO.POS.Domain.Restaurant
{
    public class UserCompanyInfo
    {
        public UserCompanyInfo()
        {
            this.Name = string.Empty;
            this.Cif = string.Empty;
            this.CCC = string.Empty;
            this.UseInClockingReports = false;
        }

        /// <summary>
        /// Nom de l'empresa on treballa el usuario.
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// Cif de l'empresa on treballa el usuario.
        /// </summary>
        public virtual string Cif { get; set; }

        /// <summary>
        /// CCC de l'empresa on treballa el usuario.
        /// </summary>
        public virtual string CCC { get; set; }

        /// <summary>
        /// Indica si s'ha d'utilitzar en els informes de fitxades esmentades, sino ho indica el més estàndard serà posar el Cif de la empresa del usuari.
        /// </summary>
        public virtual bool UseInClockingReports { get; set; }

        /// <summary>
        /// Retorna si la informació no està establerta (no és vàlida).
        /// </summary>
        /// <returns>True si no és vàlida, sino False.</returns>
        public bool IsEmpty()
        {

            // Whitespace-only fields count as empty; for example, Name "  ", Cif "" and CCC " "
            // give true. UseInClockingReports is not considered. A field set to null throws
            // NullReferenceException here.
            return string.IsNullOrEmpty((this.Name.Trim() + this.Cif.Trim() + this.CCC.Trim()));
        }

        /// <summary>
        /// Defineix si dues instancies son iguals.
        /// </summary>
        /// <param name="other">La instancia a comparar.</param>
        /// <returns>True si és iguals, sino False.</returns>
        protected bool Equals(UserCompanyInfo other)
        {

            // Case-sensitive field-by-field comparison. Unlike IsEmpty, it includes
            // UseInClockingReports.
            return string.Equals(this.Name, other.Name) && string.Equals(this.Cif, other.Cif) && string.Equals(this.CCC, other.CCC) && this.UseInClockingReports.Equals(other.UseInClockingReports);
        }

        /// <summary>
        /// Defineix si dues instancies son iguals.
        /// </summary>
        /// <param name="obj">La instancia a comparar.</param>
        /// <returns>True si és iguals, sino False.</returns>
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

            // Requires the exact same runtime type, so a subclass instance never equals a base
            // instance.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((UserCompanyInfo)obj);
        }

        /// <summary>
        /// Obte el hashcode.
        /// </summary>
        /// <returns>El hashcode.</returns>
        public override int GetHashCode()
        {
            // Must combine exactly the fields compared in Equals. A null field hashes as 0, and
            // 397 mixes each field in order.
            var result = this.Name != null ? this.Name.GetHashCode() : 0;
            result = (result * 397) ^ (this.Cif != null ? this.Cif.GetHashCode() : 0);
            result = (result * 397) ^ (this.CCC != null ? this.CCC.GetHashCode() : 0);
            result = (result * 397) ^ this.UseInClockingReports.GetHashCode();
            return result;
        }
    }

}

using System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.DTOs
{
    /// <summary>
    /// Estructura amb informació de l'origen
    ///
    /// El client pot facilitar informació del origen de la petició, però el servidor la pot
    /// sobreescriure completament.
    ///
    /// El servidor no pot restringir informacio del client:
    /// * Si el client només pot demanar informacio relativa a una sala, el servidor no ho pot
    /// ficar que només puguin accedir a informació relativa a una caixa de la sala
    /// </summary>
    public class SenderDTO
    {
        /// <summary>
        /// Every field except MachineType starts null, so null means the sender did not supply it.
        /// MachineType starts as Unknown.
        /// </summary>
        public SenderDTO() {
            this.MachineType = MachineType.Unknown;

            this.UserId = null;
            this.UserName = null;

            this.PosId = null;
            this.PosName = null;

            this.ApplicationName = null;
            this.MachineId = null;
            this.MachineName = null;

            this.ApplicationVersion = null;

            this.LanguageCode = null;
        }

        /// <summary>
        /// Tipus de maquina que envia la petició
        /// </summary>
        public MachineType MachineType
        {
            get;
            set;
        }

        #region Usuari
        /// <summary>
        /// Identifcador de l'usuari
        /// </summary>
        public int? UserId
        {
            get;
            set;
        }

        /// <summary>
        /// Nom de l'usuari
        /// </summary>
        public string UserName
        {
            get;
            set;
        }
        #endregion

        #region Terminal
        /// <summary>
        /// Identifcador del terminal
        /// </summary>
        public int? PosId
        {
            get;
            set;
        }

        /// <summary>
        /// Nom del terminal
        /// </summary>
        public string PosName
        {
            get;
            set;
        }
        #endregion

        #region Màquina (o emulador i teclat virtual)
        /// <summary>
        /// Nom de l'aplicació que envia la petició
        /// </summary>
        public string ApplicationName { get; set; }

        /// <summary>
        /// Versió de l'aplicació
        /// </summary>
        public String ApplicationVersion { get; set; }

        /// <summary>
        /// ID (MAC Address) de la màquina que envia la petició
        /// </summary>
        public string MachineId { get; set; }


        /// <summary>
        /// Nom de la màquina que envia la petició
        /// </summary>
        public string MachineName { get; set; }

        #endregion

        #region Idioma

        /// <summary>
        /// Codi de l'idioma
        /// </summary>
        public string LanguageCode { get; set; }

        #endregion

        #region Métodes d'igualtat

        /// <summary>
        /// Compares all ten fields. Strings compare by exact value, so case matters. A null UserId
        /// or PosId equals only another null, never 0.
        /// </summary>
        public bool Equals(SenderDTO other) {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;           
            return
                Equals(other.MachineType, MachineType) &&
                other.UserId.Equals(UserId) &&
                Equals(other.UserName, UserName) &&
                other.PosId.Equals(PosId) &&
                Equals(other.PosName, PosName) &&
                Equals(other.ApplicationName, ApplicationName) &&
                Equals(other.ApplicationVersion, ApplicationVersion) &&
                Equals(other.MachineId, MachineId) &&
                Equals(other.MachineName, MachineName) &&
                Equals(other.LanguageCode, LanguageCode);
        }

        /// <summary>
        /// Requires the exact runtime type, so an instance of a derived class never equals a
        /// SenderDTO.
        /// </summary>
        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != typeof(SenderDTO))
                return false;
            return Equals((SenderDTO)obj);
        }

        /// <summary>
        /// Uses the same fields as Equals, with unchecked so multiplying by 397 wraps instead of
        /// throwing. Example: with only UserId = 2 set and MachineType hashing to m, the result
        /// after the UserId step is (m*397)^2. Each later null field then multiplies by 397 and
        /// XORs 0. A null id and a 0 id add the same value, which is allowed because Equals still
        /// separates them.
        /// </summary>
        public override int GetHashCode() {
            unchecked
            {
                var result = MachineType.GetHashCode();
                result = (result * 397) ^ (UserId.HasValue ? UserId.Value : 0);
                result = (result * 397) ^ (UserName != null ? UserName.GetHashCode() : 0);
                result = (result * 397) ^ (PosId.HasValue ? PosId.Value : 0);
                result = (result * 397) ^ (PosName != null ? PosName.GetHashCode() : 0);
                result = (result * 397) ^ (ApplicationName != null ? ApplicationName.GetHashCode() : 0);
                result = (result * 397) ^ (ApplicationVersion != null ? ApplicationVersion.GetHashCode() : 0);
                result = (result * 397) ^ (MachineId != null ? MachineId.GetHashCode() : 0);
                result = (result * 397) ^ (MachineName != null ? MachineName.GetHashCode() : 0);
                result = (result * 397) ^ (LanguageCode != null ? LanguageCode.GetHashCode() : 0);
                return result;
            }
        }

        #endregion

        #region Métodees de toString

        /// <summary>
        /// String.Format prints null fields as empty text, so a field left unset shows as nothing
        /// after its label.
        /// </summary>
        public override string ToString() {
            return String.Format("MachineType: {0}, UserId: {1}, UserName: {2}, PosId: {3}, PosName: {4}, ApplicationName: {5}, ApplicationVersion: {6}, MachineId: {7}, MachineName: {8}, LanguageCode: {9}"
                , MachineType, UserId, UserName, PosId, PosName, ApplicationName, ApplicationVersion, MachineId, MachineName, LanguageCode);
        }
        #endregion
    }
}

using System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.DTOs
{
    /// <summary>
    /// Classe amb informació sobre la configuració dels backups
    /// </summary>
    public class BackupStateDTO
    {
        /// <summary>
        /// LastDate null means no backup is recorded. WarnUser starts true, so a state that nobody
        /// fills in still prompts the user.
        /// </summary>
        public BackupStateDTO() {
            this.LastDate = null;
            this.LastResult = string.Empty;
            this.WarnUser = true;
        }

        /// <summary>
        /// Data del darrer backup fet
        /// </summary>
        public DateTime? LastDate { get; set; }

        /// <summary>
        /// Resultat del darrer backup fet
        /// </summary>
        public string LastResult { get; set; }

        /// <summary>
        /// Indica si cal mostrar un missatge a l'usuari per fer un backup
        /// </summary>
        public bool WarnUser { get; set; }
    }
}

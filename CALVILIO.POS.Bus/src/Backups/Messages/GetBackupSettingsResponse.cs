using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Backups.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Bus.Backups.Messages
{
    /// <summary>
    /// Missatge que es retorna com a resposta de demanar la configuració dels backups
    /// </summary>
    [TypeScriptMessage]
    public class GetBackupSettingsResponse : AbstractMessage
    {
        /// <summary>
        /// Settings is created here, so a response built without filling it still carries a
        /// non-null default object.
        /// </summary>
        public GetBackupSettingsResponse()
        {
            this.Settings = new BackupSettingsDTO();
        }

        /// <summary>
        /// Configuració dels backups
        /// </summary>
        public BackupSettingsDTO Settings { get; set; }
    }
}

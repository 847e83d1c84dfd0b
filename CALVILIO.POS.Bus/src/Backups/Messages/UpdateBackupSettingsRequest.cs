using CALVILIO.POS.Bus.Backups.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Backups.Messages
{
    /// <summary>
    /// Missatge que es rep quan es demana actualitzar la configuració dels backups
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class UpdateBackupSettingsRequest : AbstractMessage
    {
        /// <summary>
        /// Settings is created here, so a request left unfilled sends a default object, not null.
        /// </summary>
        public UpdateBackupSettingsRequest()
        {
            this.Settings = new BackupSettingsDTO();
        }

        /// <summary>
        /// Configuració dels backups
        /// </summary>
        public BackupSettingsDTO Settings { get; set; }
    }
}

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Backups.Messages
{
    /// <summary>
    /// Missatge que es retorna com a resposta de demanar actualitzar la configuració dels backups
    /// </summary>
    [TypeScriptMessage]
    public class UpdateBackupSettingsResponse : AbstractMessage
    {
        /// <summary>
        /// Has no fields; only its arrival tells the caller the update was answered.
        /// </summary>
        public UpdateBackupSettingsResponse()
        {
        }
    }
}

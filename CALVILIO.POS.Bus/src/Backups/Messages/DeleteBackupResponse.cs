using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Backups.Messages
{
    /// <summary>
    /// Missatge que es retorna com a resposta de demanar esborrar un Backup
    /// </summary>
    [TypeScriptMessage]
    public class DeleteBackupResponse : AbstractMessage
    {

        /// <summary>
        /// Has no fields; only its arrival tells the caller the request was answered.
        /// </summary>
        public DeleteBackupResponse()
        {
        }
    }
}

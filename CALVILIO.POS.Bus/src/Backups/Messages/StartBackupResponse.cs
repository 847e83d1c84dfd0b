using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Backups.Messages
{
    /// <summary>
    /// Missatge que es retorna com a resposta de fer un backup
    /// </summary>
    public class StartBackupResponse : AbstractMessage
    {
        /// <summary>
        /// Has no fields; only its arrival tells the caller the request was answered.
        /// </summary>
        public StartBackupResponse()
        {
        }
    }
}

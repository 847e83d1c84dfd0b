using CALVILIO.POS.Bus.Backups.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Backups.Messages
{
    /// <summary>
    /// Missatge que es retorna com a resposta de demanar informació sobre els backups fets
    /// </summary>
    [TypeScriptMessage]
    public class GetAvailableBackupsResponse : AbstractMessage
    {
        /// <summary>
        /// Backups starts empty rather than null when none exist. BackupOperationInProgress starts
        /// false unless the responder sets it.
        /// </summary>
        public GetAvailableBackupsResponse()
        {
            this.Backups = new BackupInfoDTO[0];
            this.BackupOperationInProgress = false;
        }

        /// <summary>
        /// Array de DTO amb informació dels backups
        /// </summary>
        public BackupInfoDTO[] Backups { get; set; }

        /// <summary>
        /// Si hi ha un backup/restore en curs.
        /// </summary>
        public bool BackupOperationInProgress { get; set; }
    }
}

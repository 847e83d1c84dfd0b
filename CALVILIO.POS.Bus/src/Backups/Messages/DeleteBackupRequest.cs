using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Backups.Messages
{
    /// <summary>
    /// Missatge que es rep quan es vol esborrar un backup
    /// </summary>
    [TypeScriptMessage]
    public class DeleteBackupRequest : AbstractMessage
    {
        /// <summary>
        /// Name defaults to an empty string, so a request sent without setting it carries no name.
        /// </summary>
        public DeleteBackupRequest()
        {
            this.Name = string.Empty;
        }

        public string Name { get; set; }
    }
}

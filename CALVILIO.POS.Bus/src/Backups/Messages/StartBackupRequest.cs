using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Backups.Messages
{
    /// <summary>
    /// Missatge que es rep quan es vol fer un backup
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class StartBackupRequest : AbstractMessage
    {
        /// <summary>
        /// Marked IsBlocking. Name defaults to an empty string when the caller sets none.
        /// </summary>
        public StartBackupRequest()
        {
            this.Name = string.Empty;
        }
        
        public string Name { get; set; }
    }
}

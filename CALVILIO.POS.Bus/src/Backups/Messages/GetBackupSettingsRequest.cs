using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Backups.Messages
{
    /// <summary>
    /// Missatge que es rep quan es demana la configuració dels backups
    /// </summary>
    [TypeScriptMessage]
    public class GetBackupSettingsRequest : AbstractMessage
    {
        /// <summary>
        /// Has no fields; the request itself is the whole query.
        /// </summary>
        public GetBackupSettingsRequest()
        {
        }
    }
}

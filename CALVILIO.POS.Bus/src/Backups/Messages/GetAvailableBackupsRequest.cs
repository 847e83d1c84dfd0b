using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Backups.Messages
{
    /// <summary>
    /// Missatge que es rep quan es demanen informació sobre els backups fets
    /// </summary>
    [TypeScriptMessage]
    public class GetAvailableBackupsRequest : AbstractMessage
    {
        /// <summary>
        /// Has no fields; the request itself is the whole query.
        /// </summary>
        public GetAvailableBackupsRequest()
        {
        }
    }
}

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.WebAdmin.Messages
{
    /// <summary>
    /// Request to get all the administrator bookmarks (routes)
    /// </summary>
    [DebuggerDisplay("<GetAllAdminBookmarksRequest />")]
    [TypeScriptMessage]
    public class GetAllAdminBookmarksRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetAllAdminBookmarksRequest()
        {
        }
    }
}

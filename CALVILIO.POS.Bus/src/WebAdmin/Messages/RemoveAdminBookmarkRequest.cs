using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.WebAdmin.Messages
{
    /// <summary>
    /// Request to remove a bookmark (route) from the administrator
    /// </summary>
    [DebuggerDisplay("Bookmark = '{Bookmark}'")]
    [TypeScriptMessage]
    public class RemoveAdminBookmarkRequest : AbstractMessage
    {
        /// <summary>
        /// Bookmark to remove
        /// </summary>
        public string Bookmark { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public RemoveAdminBookmarkRequest()
        {
            // Empty string rather than null, so the request always carries a string value when it
            // is sent without a bookmark set and reading Bookmark is null-free.
            Bookmark = string.Empty;
        }
    }
}

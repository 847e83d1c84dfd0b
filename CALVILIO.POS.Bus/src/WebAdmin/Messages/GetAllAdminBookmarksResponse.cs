using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.WebAdmin.Messages
{
    /// <summary>
    /// Response to get all the administrator bookmarks (routes)
    /// </summary>
    [DebuggerDisplay("Bookmarks.Length = {Bookmarks.Length}")]
    [TypeScriptMessage]
    public class GetAllAdminBookmarksResponse : AbstractMessage
    {
        /// <summary>
        /// All bookmarks
        /// </summary>
        public string[] Bookmarks { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public GetAllAdminBookmarksResponse()
        {
            // An empty array rather than null lets callers and the debugger display read
            // Bookmarks.Length even when the administrator has no bookmarks at all.
            Bookmarks = [];
        }
    }
}

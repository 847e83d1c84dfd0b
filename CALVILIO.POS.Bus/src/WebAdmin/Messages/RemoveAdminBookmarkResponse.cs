using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.WebAdmin.Messages
{
    /// <summary>
    /// Response after removing a bookmark (route) from the administrator
    /// </summary>
    [DebuggerDisplay("Bookmarks.Length = {Bookmarks.Length}")]
    [TypeScriptMessage]
    public class RemoveAdminBookmarkResponse : AbstractMessage
    {
        /// <summary>
        /// All bookmarks
        /// </summary>
        public string[] Bookmarks { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public RemoveAdminBookmarkResponse()
        {
            // An empty array keeps Bookmarks.Length readable for the debugger display and for
            // callers when the administrator has no bookmarks left after the removal.
            Bookmarks = [];
        }
    }
}

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.WebAdmin.Messages
{
    /// <summary>
    /// Response after adding a bookmark (route) to the administrator
    /// </summary>
    [DebuggerDisplay("Bookmarks.Length = {Bookmarks.Length}")]
    [TypeScriptMessage]
    public class AddAdminBookmarkResponse : AbstractMessage
    {
        /// <summary>
        /// All bookmarks
        /// </summary>
        public string[] Bookmarks { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public AddAdminBookmarkResponse()
        {
            // Starts as an empty array so a response with no bookmarks serializes as an empty
            // list, and the debugger display reading Bookmarks.Length does not fail on null.
            Bookmarks = [];
        }
    }
}

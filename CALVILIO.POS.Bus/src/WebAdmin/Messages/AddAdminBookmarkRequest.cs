using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.WebAdmin.Messages
{
    /// <summary>
    /// Request to add a bookmark (route) to the administrator
    /// </summary>
    [DebuggerDisplay("Bookmark = '{Bookmark}'")]
    [TypeScriptMessage]
    public class AddAdminBookmarkRequest : AbstractMessage
    {
        /// <summary>
        /// Bookmark to add
        /// </summary>
        public string Bookmark { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public AddAdminBookmarkRequest()
        {
            // Starts as an empty string rather than null, so a request created without a bookmark
            // still serializes with a string value and reading Bookmark never hits a null
            // reference.
            Bookmark = string.Empty;
        }
    }
}

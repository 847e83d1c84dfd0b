using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class CanEditUserResponse: AbstractMessage
    {
        /// <summary>
        /// Defaults to not editable with an empty Reason, so an unfilled response denies editing
        /// rather than allowing it.
        /// </summary>
        public CanEditUserResponse()
        {
            CanBeEdited = false;
            Reason = string.Empty;
        }

        /// <summary>
        /// Indicates wether a user is editable or not
        /// </summary>
        public bool CanBeEdited { get; set; }
        
        /// <summary>
        /// Reason for which the it can/cannot be edited
        /// </summary>
        public string Reason { get; set; }
    }
}

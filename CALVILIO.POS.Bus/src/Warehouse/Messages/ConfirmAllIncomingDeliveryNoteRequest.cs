using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to confirm a serie of IncomingDeliveryNote.
    /// </summary>
    [DebuggerDisplay("IncomingDeliveryNoteIds.Length = {IncomingDeliveryNoteIds.Length}")]
    [TypeScriptMessage(IsBlocking = true)]
    public class ConfirmAllIncomingDeliveryNoteRequest : AbstractMessage
    {
        /// <summary>
        /// IDs of the IncomingDeliveryNote to confirm
        /// </summary>
        public int[] IncomingDeliveryNoteIds { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public ConfirmAllIncomingDeliveryNoteRequest()
        {
            // An empty array rather than null keeps IncomingDeliveryNoteIds.Length readable in the
            // debugger display when no IDs are given.
            IncomingDeliveryNoteIds = [];
        }
    }
}

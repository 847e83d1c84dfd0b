using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to get a IncomingDeliveryNote attachments.
    /// </summary>
    [DebuggerDisplay("IncomingDeliveryNoteId = {IncomingDeliveryNoteId}")]
    [TypeScriptMessage]
    public class GetIncomingDeliveryNoteAttachmentRequest : AbstractMessage
    {
        /// <summary>
        /// ID of the IncomingDeliveryNote to retrieve.
        /// </summary>
        public int IncomingDeliveryNoteId { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public GetIncomingDeliveryNoteAttachmentRequest()
        {
            // Zero is only the value before the caller sets the ID of the note whose attachments
            // are requested.
            IncomingDeliveryNoteId = 0;
        }
    }
}

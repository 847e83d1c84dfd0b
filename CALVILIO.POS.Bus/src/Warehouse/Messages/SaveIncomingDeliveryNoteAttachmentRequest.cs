using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to create an attachment for a IncomingDeliveryNote.
    /// </summary>
    [DebuggerDisplay("IncomingDeliveryNoteId = {IncomingDeliveryNoteId}, Attachment = {Attachment}")]
    [TypeScriptMessage]
    public class SaveIncomingDeliveryNoteAttachmentRequest : AbstractMessage
    {
        /// <summary>
        /// ID of the IncomingDeliveryNote to which the attachment is going to be added
        /// </summary>
        public int IncomingDeliveryNoteId { get; set; }


        /// <summary>
        /// Attachment to save.
        /// </summary>
        public AttachmentDTO Attachment { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public SaveIncomingDeliveryNoteAttachmentRequest()
        {
            // Zero is only the value before the caller sets the ID of the note the attachment is
            // saved to.
            IncomingDeliveryNoteId = 0;
            // The attachment starts as an empty object rather than null, so the request always
            // serializes with an Attachment value.
            Attachment = new();
        }
    }
}

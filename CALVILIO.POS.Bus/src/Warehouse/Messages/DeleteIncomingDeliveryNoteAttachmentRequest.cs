using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to delete a attachment for a IncomingDeliveryNote.
    /// </summary>
    [DebuggerDisplay("IncomingDeliveryNoteId = {IncomingDeliveryNoteId}, Attachment = {Attachment}")]
    [TypeScriptMessage]
    public class DeleteIncomingDeliveryNoteAttachmentRequest : AbstractMessage
    {
        /// <summary>
        /// ID of the IncomingDeliveryNote to which the attachment is going to be deleted
        /// </summary>
        public int IncomingDeliveryNoteId { get; set; }


        /// <summary>
        /// Attachment to delete.
        /// </summary>
        public AttachmentDTO Attachment { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public DeleteIncomingDeliveryNoteAttachmentRequest()
        {
            // Zero is only the value before the caller sets the ID of the note the attachment is
            // deleted from.
            IncomingDeliveryNoteId = 0;
            // The whole attachment object is sent, not only an ID; it starts empty so the request
            // always serializes with an Attachment value.
            Attachment = new();
        }
    }
}

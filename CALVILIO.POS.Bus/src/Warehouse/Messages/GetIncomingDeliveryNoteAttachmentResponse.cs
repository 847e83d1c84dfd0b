using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response of get a IncomingDeliveryNote attachments.
    /// </summary>
    [DebuggerDisplay("Attachments.Length = {Attachments.Length}")]
    [TypeScriptMessage]
    public class GetIncomingDeliveryNoteAttachmentResponse : AbstractMessage
    {
        /// <summary>
        /// Attachments of the IncomingDeliveryNote.
        /// </summary>
        public AttachmentDTO[] Attachments { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public GetIncomingDeliveryNoteAttachmentResponse()
        {
            // An empty array means the note has no attachments, and it keeps Attachments.Length
            // readable for the debugger display.
            Attachments = [];
        }
    }
}

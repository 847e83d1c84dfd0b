using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response to a request to delete an attachment from a IncomingDeliveryNote.
    /// </summary>
    [DebuggerDisplay("<DeleteIncomingDeliveryNoteAttachmentResponse />")]
    [TypeScriptMessage]
    public class DeleteIncomingDeliveryNoteAttachmentResponse : AbstractMessage
    {
    }
}

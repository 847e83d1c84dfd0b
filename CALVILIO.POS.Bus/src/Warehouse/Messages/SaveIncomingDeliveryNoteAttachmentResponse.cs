using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response to a request to save an attachment to a IncomingDeliveryNote.
    /// </summary>
    [DebuggerDisplay("<SaveIncomingDeliveryNoteAttachmentResponse />")]
    [TypeScriptMessage]
    public class SaveIncomingDeliveryNoteAttachmentResponse : AbstractMessage
    {
    }
}

/*
 * Request and response pair that marks a delivery note as printed by its id. The response has no
 * properties of its own beyond AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class MarkDeliveryNoteAsPrintedRequest : AbstractMessage
    {
        public MarkDeliveryNoteAsPrintedRequest()
        {
            DeliveryNoteId = 0;
        }

        public int DeliveryNoteId { get; set; }
    }

    [TypeScriptMessage]
    public class MarkDeliveryNoteAsPrintedResponse : AbstractMessage
    {
    }
}

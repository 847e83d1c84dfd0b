/*
 * Request message that names one delivery note by its integer id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute]
    public class GetDeliveryNotePreviewFromWebRequest : AbstractMessage
    {
        public GetDeliveryNotePreviewFromWebRequest()
        {
            // Starts at zero, so a sender that never sets the id sends 0.
            DeliveryNoteId = 0;
        }
        public int DeliveryNoteId { get; set; }
    }
}

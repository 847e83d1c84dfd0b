/*
 * Request to email a delivery note, holding a DocumentEmailOptionsDTO that starts as a new default
 * instance rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class SendDeliveryNoteEmailRequest : AbstractMessage
    {
        public SendDeliveryNoteEmailRequest()
        {
            Options = new DocumentEmailOptionsDTO();
        }
        
        public DocumentEmailOptionsDTO Options { get; set; }
    }
}

/*
 * Response message that wraps one DocumentEmailOptionsDTO, a different type from the
 * AutoInvoiceEmailOptionsDTO used by the auto-invoice response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute]
    public class GetDeliveryNoteEmailOptionsResponse : AbstractMessage
    {
        public GetDeliveryNoteEmailOptionsResponse()
        {
            // Built in the constructor, so Options is non-null unless a caller later assigns null.
            this.Options = new DocumentEmailOptionsDTO();
        }
        public DocumentEmailOptionsDTO Options { get; set; }
    }
}

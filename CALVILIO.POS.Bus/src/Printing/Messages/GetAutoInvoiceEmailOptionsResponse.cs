/*
 * Response message that wraps one AutoInvoiceEmailOptionsDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute]
    public class GetAutoInvoiceEmailOptionsResponse : AbstractMessage
    {
        public GetAutoInvoiceEmailOptionsResponse()
        {
            // Built in the constructor, so Options is non-null unless a caller later assigns null.
            this.Options = new AutoInvoiceEmailOptionsDTO();
        }
        public AutoInvoiceEmailOptionsDTO Options { get; set; }
    }
}

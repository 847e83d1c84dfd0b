/*
 * Request to email an invoice, holding a DocumentEmailOptionsDTO that starts as a new default
 * instance rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class SendInvoiceEmailRequest : AbstractMessage
    {
        public SendInvoiceEmailRequest()
        {
            Options = new DocumentEmailOptionsDTO();
        }
        
        public DocumentEmailOptionsDTO Options { get; set; }
    }
}

/*
 * Request and response pair for the email options of an invoice. The request carries the invoice
 * id, starting at 0, and the response starts with a new DocumentEmailOptionsDTO, so a fresh
 * message never holds null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class GetInvoiceEmailOptionsRequest : AbstractMessage
    {
        public GetInvoiceEmailOptionsRequest()
        {
            InvoiceId = 0;
        }

        public int InvoiceId { get; set; }
    }

    [TypeScriptMessage]
    public class GetInvoiceEmailOptionsResponse : AbstractMessage
    {
        public GetInvoiceEmailOptionsResponse()
        {
            Options = new DocumentEmailOptionsDTO();
        }

        public DocumentEmailOptionsDTO Options { get; set; }
    }
}

/*
 * Request and response pair for printing an invoice by id. InvoiceId starts at 0, and the response
 * adds no properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class PrintInvoiceRequest : AbstractMessage
    {
        public PrintInvoiceRequest()
        {
            InvoiceId = 0;            
        }

        public int InvoiceId { get; set; }
    }

    [TypeScriptMessage]
    public class PrintInvoiceResponse : AbstractMessage
    {
    }
}

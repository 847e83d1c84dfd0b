/*
 * Request and response pair for printing one invoice on a named printer with a chosen template.
 * Both ids start at 0 and both strings start empty, so no property is null on a new request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class PrintInvoiceOnPrinterRequest : AbstractMessage
    {
        public PrintInvoiceOnPrinterRequest()
        {
            InvoiceId = 0;            
            TemplateId = 0;
            Printer = string.Empty;
            ContentReplacement = string.Empty;
        }

        public int InvoiceId { get; set; }
        public int TemplateId { get; set; }
        public string Printer { get; set; }
        public string ContentReplacement { get; set; }
    }

    [TypeScriptMessage]
    public class PrintInvoiceOnPrinterResponse : AbstractMessage
    {
    }
}

/*
 * Request and response pair for printing one delivery note on a named printer with a given
 * template. The two ids start at 0, and the Printer and ContentReplacement strings start empty,
 * never null. The response is empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class PrintDeliveryNoteOnPrinterRequest : AbstractMessage
    {
        public PrintDeliveryNoteOnPrinterRequest()
        {
            DeliveryNoteId = 0;            
            TemplateId = 0;
            Printer = string.Empty;
            ContentReplacement = string.Empty;
        }

        public int DeliveryNoteId { get; set; }
        public int TemplateId { get; set; }
        public string Printer { get; set; }
        public string ContentReplacement { get; set; }
    }

    [TypeScriptMessage]
    public class PrintDeliveryNoteOnPrinterResponse : AbstractMessage
    {
    }
}

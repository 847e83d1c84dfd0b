/*
 * Batch form of the single delivery note printer message. The request carries an array of delivery
 * note ids, starting empty, with a single template id, printer and content replacement string. The
 * response is empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages;

[TypeScriptMessage]
public class PrintDeliveryNotesOnPrinterRequest : AbstractMessage
{
    public PrintDeliveryNotesOnPrinterRequest()
    {
        DeliveryNoteIds = new int[0];
        TemplateId = 0;
        Printer = string.Empty;
        ContentReplacement = string.Empty;
    }

    public int[] DeliveryNoteIds { get; set; }
    public int TemplateId { get; set; }
    public string Printer { get; set; }
    public string ContentReplacement { get; set; }
}

[TypeScriptMessage]
public class PrintDeliveryNotesOnPrinterResponse : AbstractMessage
{
}

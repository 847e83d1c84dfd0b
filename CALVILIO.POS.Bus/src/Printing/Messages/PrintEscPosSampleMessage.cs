/*
 * Request and response pair for printing an ESC/POS sample. The request carries a printer name,
 * starting empty, and the template being edited. The response adds no properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages;

[TypeScriptMessage]
public class PrintEscPosSampleRequest : AbstractMessage
{
    public PrintEscPosSampleRequest()
    {
        PrinterName = string.Empty;
        Template = new EscPosTemplateForEditionDTO();
    }

    public string PrinterName { get; set; }

    public EscPosTemplateForEditionDTO Template { get; set; }
}

[TypeScriptMessage]
public class PrintEscPosSampleResponse : AbstractMessage
{
}

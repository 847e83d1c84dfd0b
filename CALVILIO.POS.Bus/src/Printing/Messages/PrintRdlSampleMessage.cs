/*
 * Request and response pair for printing an Rdl template sample. The request carries a printer
 * name, starting empty, and the template being edited. The response is empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages;

[TypeScriptMessage]
public class PrintRdlSampleRequest : AbstractMessage
{
    public PrintRdlSampleRequest()
    {
        PrinterName = string.Empty;
        Template = new RdlTemplateForEditionDTO();
    }

    public string PrinterName { get; set; }

    public RdlTemplateForEditionDTO Template { get; set; }
}

[TypeScriptMessage]
public class PrintRdlSampleResponse : AbstractMessage
{
}

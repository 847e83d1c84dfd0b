/*
 * Response message wrapping one PrintPreviewDTO in Preview; the constructor creates a fresh
 * instance, so Preview is not null on a newly built response.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetPrintMenuPreviewResponse : AbstractMessage
{
    public GetPrintMenuPreviewResponse()
    {
        Preview = new PrintPreviewDTO();
    }
    
    public PrintPreviewDTO Preview { get; set; }
}

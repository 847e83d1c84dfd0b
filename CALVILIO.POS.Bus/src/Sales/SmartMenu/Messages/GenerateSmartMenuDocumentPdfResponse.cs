/*
 * Returns the generated PDF as raw bytes; the array is empty, not null, when nothing has been set.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

[TypeScriptMessage]
public class GenerateSmartMenuDocumentPdfResponse : AbstractMessage
{
    public GenerateSmartMenuDocumentPdfResponse()
    {
        Content = [];
    }
    public byte[] Content { get; set; }
}

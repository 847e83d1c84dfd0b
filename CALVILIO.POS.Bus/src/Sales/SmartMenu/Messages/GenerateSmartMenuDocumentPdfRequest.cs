/*
 * Asks for a PDF of the document of the ticket named by its global id; the id is Guid.Empty until
 * set.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

[TypeScriptMessage]
public class GenerateSmartMenuDocumentPdfRequest : AbstractMessage
{
    public GenerateSmartMenuDocumentPdfRequest()
    {
        TicketGlobalId = Guid.Empty;
    }
    public Guid TicketGlobalId { get; set; }
}

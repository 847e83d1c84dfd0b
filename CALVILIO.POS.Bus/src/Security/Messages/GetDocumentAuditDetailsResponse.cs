/*
 * Returns a document's audit events together with a print preview; both start as empty objects, so
 * a new response holds no nulls.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Security.Messages;
[TypeScriptMessage]
public class GetDocumentAuditDetailsResponse : AbstractMessage
{
    public GetDocumentAuditDetailsResponse()
    {
        Events = new AuditEventDTO[0];
        PrintPreview = new PrintPreviewDTO();
    }

    public AuditEventDTO[] Events { get; set; }
    public PrintPreviewDTO PrintPreview { get; set; }
}

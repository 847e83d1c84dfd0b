/*
 * Asks for the audit details of one document, keyed by TicketGlobalId, which starts as Guid.Empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Security.Messages;

[TypeScriptMessage]
public class GetDocumentAuditDetailsRequest : AbstractMessage
{
    public GetDocumentAuditDetailsRequest()
    {
        TicketGlobalId = Guid.Empty;
    }

    public Guid TicketGlobalId { get; set; }
}

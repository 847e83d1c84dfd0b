/*
 * Carries one audit event on the message bus as an AuditEventDTO payload.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Security.Messages;

[TypeScriptMessage]
public class AuditEventRequest : AbstractMessage
{
    public AuditEventRequest()
    {
        // Starts with an empty DTO, so Event is not null on a new request.
        Event = new AuditEventDTO();
    }
    public AuditEventDTO Event { get; set; }
}

/*
 * Returns the audit events matching the requested options; Events starts as an empty array rather
 * than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Security.Messages;

[TypeScriptMessage]
public class GetAuditMonitorEventsResponse : AbstractMessage
{
    public GetAuditMonitorEventsResponse()
    {
        Events = new AuditEventDTO[0];
    }

    public AuditEventDTO[] Events { get; set; }
}

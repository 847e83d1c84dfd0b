/*
 * Asks for audit monitor events filtered by an AuditMonitorOptionsDTO, which the constructor
 * creates so Options is not null on a new request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Security.Messages;

[TypeScriptMessage]
public class GetAuditMonitorEventsRequest : AbstractMessage
{
    public GetAuditMonitorEventsRequest()
    {
        Options = new AuditMonitorOptionsDTO();
    }

    public AuditMonitorOptionsDTO Options { get; set; }
}

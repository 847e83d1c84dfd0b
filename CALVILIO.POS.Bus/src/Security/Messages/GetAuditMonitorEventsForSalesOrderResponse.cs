/*
 * Returns the audit events found for a sales order; Events starts as an empty array, so readers
 * can loop without a null check.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Security.Messages;

[TypeScriptMessage]
public class GetAuditMonitorEventsForSalesOrderResponse : AbstractMessage
{
    public GetAuditMonitorEventsForSalesOrderResponse()
    {
        Events = new AuditEventDTO[0];
    }

    public AuditEventDTO[] Events { get; set; }
}

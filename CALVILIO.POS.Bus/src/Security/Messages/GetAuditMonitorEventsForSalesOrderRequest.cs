/*
 * Asks for the audit monitor events of one sales order, identified by OrderId, which starts at
 * zero.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Security.Messages;

[TypeScriptMessage]
public class GetAuditMonitorEventsForSalesOrderRequest : AbstractMessage
{
    public GetAuditMonitorEventsForSalesOrderRequest()
    {
        OrderId = 0;
    }

    public int OrderId { get; set; }
}

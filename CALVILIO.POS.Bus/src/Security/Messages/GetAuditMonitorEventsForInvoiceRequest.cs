/*
 * Asks for the audit monitor events of one invoice, identified by InvoiceId, which starts at zero.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Security.Messages;

[TypeScriptMessage]
public class GetAuditMonitorEventsForInvoiceRequest : AbstractMessage
{
    public GetAuditMonitorEventsForInvoiceRequest()
    {
        InvoiceId = 0;
    }

    public int InvoiceId { get; set; }
}

/*
 * Asks for the audit monitor events of one delivery note, identified by DeliveryNoteId, which
 * starts at zero.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Security.Messages;

[TypeScriptMessage]
public class GetAuditMonitorEventsForDeliveryNoteRequest : AbstractMessage
{
    public GetAuditMonitorEventsForDeliveryNoteRequest()
    {
        DeliveryNoteId = 0;
    }

    public int DeliveryNoteId { get; set; }
}

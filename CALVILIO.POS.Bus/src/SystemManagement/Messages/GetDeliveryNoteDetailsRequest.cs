/*
 * Request message naming one delivery note by its integer DeliveryNoteId, preset to 0 by the
 * constructor.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetDeliveryNoteDetailsRequest : AbstractMessage
{
    public GetDeliveryNoteDetailsRequest()
    {
        DeliveryNoteId = 0;
    }
    public int DeliveryNoteId { get; set; }
}

/*
 * Bus response holding one incoming-delivery-note-for-edition DTO in Note, built as a default
 * instance so it is non-null on a new reply.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetOrCreateIncomingDeliveryNoteDraftFromPurchaseOrderResponse : AbstractMessage
{
    public GetOrCreateIncomingDeliveryNoteDraftFromPurchaseOrderResponse()
    {
        this.Note = new IncomingDeliveryNoteForEditionDTO();
    }

    public IncomingDeliveryNoteForEditionDTO Note { get; set; }
}

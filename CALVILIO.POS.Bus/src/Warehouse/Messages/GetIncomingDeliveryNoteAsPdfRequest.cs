/*
 * Bus request that sends a whole incoming-delivery-note-for-edition DTO rather than an id; the
 * constructor supplies a default instance so the property starts non-null.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetIncomingDeliveryNoteAsPdfRequest : AbstractMessage
{
    public GetIncomingDeliveryNoteAsPdfRequest()
    {
        this.IncomingDeliveryNote = new IncomingDeliveryNoteForEditionDTO();
    }

    public IncomingDeliveryNoteForEditionDTO IncomingDeliveryNote { get; set; }
}

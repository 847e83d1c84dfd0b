/*
 * Bus request that sends a whole incoming-delivery-note-for-edition DTO in Note; the constructor
 * creates a default instance so it never starts null.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Warehouse.DTOs;

[TypeScriptMessage]
public class GetPreviousPurchasesRequest : AbstractMessage
{
    public GetPreviousPurchasesRequest()
    {
        this.Note = new IncomingDeliveryNoteForEditionDTO();
    }

    public IncomingDeliveryNoteForEditionDTO Note { get; set; }
}

/*
 * Bus response, also marked IsBlocking true, holding incoming-delivery-note detail DTOs in an
 * array the constructor starts empty.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage(IsBlocking = true)]
public class GetIncomingDeliveryNotesDetailsResponse : AbstractMessage
{
    public GetIncomingDeliveryNotesDetailsResponse()
    {
        this.Notes = [];
    }

    public IncomingDeliveryNoteDetailsDTO[] Notes { get; set; }
}

/*
 * Bus request, marked IsBlocking true, listing delivery note ids in an int array the constructor
 * starts empty.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage(IsBlocking = true)]
public class GetProductPurchasesByDeliveryNotesRequest : AbstractMessage
{
    public GetProductPurchasesByDeliveryNotesRequest()
    {
        this.NoteIds = [];
    }

    public int[] NoteIds { get; set; }
}

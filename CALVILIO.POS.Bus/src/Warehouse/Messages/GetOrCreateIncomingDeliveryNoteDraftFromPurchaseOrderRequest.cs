/*
 * Bus request naming a purchase order by id, which the constructor defaults to 0.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetOrCreateIncomingDeliveryNoteDraftFromPurchaseOrderRequest : AbstractMessage
{
    public GetOrCreateIncomingDeliveryNoteDraftFromPurchaseOrderRequest()
    {
        this.PurchaseOrderId = 0;
    }

    public int PurchaseOrderId { get; set; }
}

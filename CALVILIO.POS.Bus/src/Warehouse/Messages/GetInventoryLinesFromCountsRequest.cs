/*
 * Bus request, marked IsBlocking true, sending a full inventory-for-edition DTO that the
 * constructor starts as a default instance.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage(IsBlocking = true)]
public class GetInventoryLinesFromCountsRequest : AbstractMessage
{
    public GetInventoryLinesFromCountsRequest()
    {
        this.Inventory = new InventoryForEditionDTO();
    }

    public InventoryForEditionDTO Inventory { get; set; }
}

/*
 * Bus request that sends a full inventory-for-edition DTO, not an id; the constructor supplies a
 * default instance.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetInventoryAsPdfRequest : AbstractMessage
{
    public GetInventoryAsPdfRequest()
    {
        this.Inventory = new InventoryForEditionDTO();
    }

    public InventoryForEditionDTO Inventory { get; set; }
}

/*
 * Bus request, marked with IsBlocking true on its TypeScript attribute, that lists product ids
 * plus a warehouse id and a flag; the constructor defaults them to empty, 0 and false.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage(IsBlocking = true)]
public class FindProductsForStockControlByIdsRequest : AbstractMessage
{
    public FindProductsForStockControlByIdsRequest()
    {
        this.ProductIds = [];
        this.WarehouseId = 0;
        this.ExcludeRecipeAuto = false;
    }

    public int[] ProductIds { get; set; }
    public int WarehouseId { get; set; }
    public bool ExcludeRecipeAuto { get; set; }
}

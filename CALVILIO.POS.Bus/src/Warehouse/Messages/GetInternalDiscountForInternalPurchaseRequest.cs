/*
 * Bus request naming a single warehouse id, which stays 0 until a caller assigns one.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetInternalDiscountForInternalPurchaseRequest : AbstractMessage
{
    public GetInternalDiscountForInternalPurchaseRequest()
    {
        this.WarehouseId = 0;
    }

    public int WarehouseId { get; set; }
}

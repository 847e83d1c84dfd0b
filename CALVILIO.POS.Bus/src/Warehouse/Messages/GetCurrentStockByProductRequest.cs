/*
 * Bus request for the current stock of one product that also implements IHubClientToHubMessage;
 * the product id defaults to 0 and the nullable warehouse id to null.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

[TypeScriptMessage]
public class GetCurrentStockByProductRequest : AbstractMessage, IHubClientToHubMessage
{
    public GetCurrentStockByProductRequest()
    {
        this.ProductId = 0;
        this.WarehouseId = null;
    }

    public int ProductId { get; set; }
    public int? WarehouseId { get; set; }
}

/*
 * Looks up the products that can be counted for one product id in one warehouse, delegating the
 * whole query to the product loader and returning its result unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class FindProductsForInventoryCountByIdHandler(IProductLoader productLoader)
    : AutoCommitMessageHandler<FindProductsForInventoryCountByIdRequest>
{
    protected override AbstractMessage Process(FindProductsForInventoryCountByIdRequest request)
    {
        return new FindProductsForInventoryCountByIdResponse
        {
            Products = productLoader.FindForInventoryCountById(request.WarehouseId, request.ProductId),
        };
    }
}

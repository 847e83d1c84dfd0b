/*
 * Lists the products of one category for an inventory count in one warehouse through
 * IProductLoader and returns them in the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class FindProductsForInventoryCountByCategoryIdHandler : AutoCommitMessageHandler<FindProductsForInventoryCountByCategoryIdRequest>
    {
        private readonly IProductLoader loader;

        public FindProductsForInventoryCountByCategoryIdHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(FindProductsForInventoryCountByCategoryIdRequest request)
        {
            // Both ids go straight to the loader; whether the category must exist, and what an
            // empty category returns, is decided there.
            var products = loader.FindForInventoryCountByCategoryId(request.WarehouseId, request.CategoryId);
            return new FindProductsForInventoryCountByCategoryIdResponse { Products = products };
        }
    }
}

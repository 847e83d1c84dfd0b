/*
 * Loads stock-control details for a set of products in one warehouse. The loader receives the
 * warehouse id, the product ids and the ExcludeRecipeAuto flag from the request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class FindProductsForStockControlByIdsRequestHandler : AutoCommitMessageHandler<FindProductsForStockControlByIdsRequest>
    {
        private readonly IProductLoader productLoader;

        public FindProductsForStockControlByIdsRequestHandler(IProductLoader productLoader)
        {
            this.productLoader = productLoader;
        }

        protected override AbstractMessage Process(FindProductsForStockControlByIdsRequest request)
        {
            // All three request values are forwarded unchanged, and the result is returned as is,
            // so any filtering by the flag happens inside the loader.
            var result = productLoader.FindDetailsForStockControl(request.WarehouseId, request.ProductIds, request.ExcludeRecipeAuto);

            return new FindProductsForStockControlByIdsResponse
            {
                Products = result
            };
        }
    }
}

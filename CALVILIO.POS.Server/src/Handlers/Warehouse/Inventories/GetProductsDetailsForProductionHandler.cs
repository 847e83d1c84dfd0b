/*
 * Handles a production details request by passing its warehouse id to the injected product
 * loader's stock-production search and returning what that search finds in the response.
 */
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories
{
    /// <summary>
    /// Returns product details for production in the requested warehouse, taken unchanged from the
    /// product loader.
    /// </summary>
    public class GetProductsDetailsForProductionHandler: AutoCommitMessageHandler<GetProductsDetailsForProductionRequest>
    {
        private readonly IProductLoader loader;

        public GetProductsDetailsForProductionHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(GetProductsDetailsForProductionRequest request)
        {
            // Only WarehouseId is read from the request; the second argument is a fixed empty
            // string, so every request searches with the same text.
            var products = loader.SearchDetailsForStockProduction(request.WarehouseId, string.Empty);

            return new GetProductsDetailsForProductionResponse
            {
                Products = products
            };
        }
    }
}

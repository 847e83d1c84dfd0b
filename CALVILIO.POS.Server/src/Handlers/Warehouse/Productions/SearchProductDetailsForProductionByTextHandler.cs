/*
 * Returns product details for production, searched by free text within the request's warehouse, by
 * handing the warehouse id and text to the product loader and wrapping its result in the response.
 * The matching rules live in the loader.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Productions
{
    public class SearchProductDetailsForProductionByTextHandler : AutoCommitMessageHandler<SearchProductDetailsForProductionByTextRequest>
    {
        private readonly IProductLoader loader;

        public SearchProductDetailsForProductionByTextHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(SearchProductDetailsForProductionByTextRequest request)
        {
            return new SearchProductDetailsForProductionByTextResponse { Products = loader.SearchDetailsForStockProduction(request.WarehouseId, request.Text) };
        }
    }
}

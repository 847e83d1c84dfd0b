/*
 * Searches products with stock-control details by text, passing the IgnoreRecipeAuto flag along
 * unchanged; the loader does all the matching.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class SearchProductsDetailsForStockByTextHandler(IProductLoader productLoader)
    : AutoCommitMessageHandler<SearchProductsDetailsForStockByTextRequest>
{
    protected override AbstractMessage Process(SearchProductsDetailsForStockByTextRequest request)
    {
        return new SearchProductsDetailsForStockByTextResponse
        {
            Products = productLoader.SearchDetailsForStockControl(request.Text, request.IgnoreRecipeAuto),
        };
    }
}

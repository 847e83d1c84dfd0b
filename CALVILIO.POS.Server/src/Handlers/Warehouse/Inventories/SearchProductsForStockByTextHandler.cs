/*
 * Searches products for stock control by text and the IgnoreRecipeAuto flag, returning the
 * loader's matches as they come.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class SearchProductsForStockByTextHandler(IProductLoader productLoader)
    : AutoCommitMessageHandler<SearchProductForStockByTextRequest>
{
    protected override AbstractMessage Process(SearchProductForStockByTextRequest request)
    {
        return new SearchProductForStockByTextResponse
        {
            Products = productLoader.SearchForStockControl(request.Text, request.IgnoreRecipeAuto)
        };
    }
}

/*
 * Searches products with purchase details by text, optionally for one supplier. The nullable
 * supplier id is converted to a Maybe, and its inner value is unwrapped before it reaches the
 * loader.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class SearchProductsDetailsForPurchaseByTextHandler(IProductLoader productLoader)
    : AutoCommitMessageHandler<SearchProductsDetailsForPurchaseByTextRequest>
{
    protected override AbstractMessage Process(SearchProductsDetailsForPurchaseByTextRequest request)
    {
        return new SearchProductsDetailsForPurchaseByTextResponse
        {
            Products = productLoader.SearchDetailsForPurchase(request.Text, request.SupplierId.ToMaybe().Convert(x => x.Value))
        };
    }
}

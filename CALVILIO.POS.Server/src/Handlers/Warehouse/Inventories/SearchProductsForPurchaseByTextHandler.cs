/*
 * Searches purchasable products by text. The supplier id, converted from nullable to a Maybe of
 * its value, goes to the loader together with FilterBySupplier, and the loader decides how the two
 * combine.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class SearchProductsForPurchaseByTextHandler(IProductLoader productLoader)
    : AutoCommitMessageHandler<SearchProductsForPurchaseByTextRequest>
{
    protected override AbstractMessage Process(SearchProductsForPurchaseByTextRequest request)
    {
        return new SearchProductsForPurchaseByTextResponse
        {
            Products = productLoader.SearchForPurchase(request.Text, request.SupplierId.ToMaybe().Convert(x => x.Value), request.FilterBySupplier)
        };
    }
}

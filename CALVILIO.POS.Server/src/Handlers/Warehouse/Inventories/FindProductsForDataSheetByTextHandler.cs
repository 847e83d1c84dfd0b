/*
 * Passes the search text and the product limit straight to the product loader and wraps the
 * matches for a data-sheet lookup; the handler adds no filtering of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class FindProductsForDataSheetByTextHandler(IProductLoader productLoader)
    : AutoCommitMessageHandler<FindProductsForDataSheetByTextRequest>
{
    protected override AbstractMessage Process(FindProductsForDataSheetByTextRequest request)
    {
        return new FindProductsForDataSheetByTextResponse
        {
            Products = productLoader.FindForDataSheetByText(request.Text, request.MaxProducts),
        };
    }
}

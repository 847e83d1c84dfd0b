/*
 * Fetches the data sheet of one product through the product loader, which also receives the
 * sender's user id; the handler only wraps the result.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class GetProductForDataSheetHandler(IProductLoader productLoader)
    : AutoCommitMessageHandler<GetProductForDataSheetRequest>
{
    protected override AbstractMessage Process(GetProductForDataSheetRequest request)
    {
        return new GetProductForDataSheetResponse
        {
            DataSheet = productLoader.GetDataSheet(request.ProductId, request.Sender.UserId!.Value)
        };
    }
}

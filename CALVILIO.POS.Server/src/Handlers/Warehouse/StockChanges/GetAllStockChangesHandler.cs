/*
 * Returns every stock change the service finds for the sender, with no type filter.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges;

public class GetAllStockChangesHandler : AutoCommitMessageHandler<GetAllStockChangesRequest>
{
    private readonly IWarehouseDocumentService service;

    public GetAllStockChangesHandler(IWarehouseDocumentService service)
    {
        this.service = service;
    }

    protected override AbstractMessage Process(GetAllStockChangesRequest request)
    {
        // Passes null instead of a list of types, where the sibling handlers pass a single type.
        return new GetAllStockChangesResponse() { All = service.FindStockChanges(request.Sender.UserId.Value, null) };
    }
}

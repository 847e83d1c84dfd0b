/*
 * Returns the sender's most recent loss documents, at most 25 of them.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges;

public class GetLastLossesHandler : AutoCommitMessageHandler<GetLastLossesRequest>
{
    private readonly IWarehouseDocumentService service;

    public GetLastLossesHandler(IWarehouseDocumentService service)
    {
        this.service = service;
    }

    protected override AbstractMessage Process(GetLastLossesRequest request)
    {
        var losses = service.FindStockChanges(request.Sender.UserId.Value, new[] { StockChangeType.Loss });
        // Recency is taken from Id order, highest first, so a larger id counts as newer. With
        // fewer than 25 losses, all of them are returned.
        var last25Losses = losses.OrderByDescending(x => x.Id).Take(25).ToArray();
        return new GetLastLossesResponse() { All = last25Losses };
    }
}

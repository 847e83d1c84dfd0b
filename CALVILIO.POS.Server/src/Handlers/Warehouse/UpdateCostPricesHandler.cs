/*
 * Forwards the request's warehouse id, cost prices and sender to the cost-price updater service,
 * then replies with an empty response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse;

public class UpdateCostPricesHandler : AutoCommitMessageHandler<UpdateCostPricesRequest>
{
    private readonly ICalculatedCostPricesUpdaterService service;

    public UpdateCostPricesHandler(ICalculatedCostPricesUpdaterService service)
    {
        this.service = service;
    }

    protected override AbstractMessage Process(UpdateCostPricesRequest request)
    {
        service.Update(request.WarehouseId, request.CostPrices, request.Sender);

        return new UpdateCostPricesResponse();
    }
}

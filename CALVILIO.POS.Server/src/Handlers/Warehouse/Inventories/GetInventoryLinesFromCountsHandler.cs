/*
 * Previews the lines an inventory would produce from its counts, without loading or saving an
 * inventory. The request's count DTOs become domain counts, and Inventory.GetLinesPreview works
 * them out against stock movements, cost prices and systems of measurement for the given
 * warehouse, date and state. The resulting lines go back as edit DTOs.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class GetInventoryLinesFromCountsHandler(
    IMapper<InventoryCountDTO, InventoryCount> countMapper,
    IMapper<InventoryLine, InventoryLineForEditionDTO> lineMapper,
    IMovementDAO movementDAO,
    ISystemOfMeasurementRepository somRepository,
    ICostPriceProvider costPriceProvider) : AutoCommitMessageHandler<GetInventoryLinesFromCountsRequest>
{
    protected override AbstractMessage Process(GetInventoryLinesFromCountsRequest request)
    {
        InventoryLine[] lines = Inventory.GetLinesPreview(
            movementDAO,
            costPriceProvider,
            somRepository,
            request.Inventory.Counts.Select(countMapper.Map),
            request.Inventory.Warehouse.Id,
            request.Inventory.Date,
            request.Inventory.State);

        return new GetInventoryLinesFromCountsResponse
        {
            Lines = lines.Select(lineMapper.Map).ToArray()
        };
    }
}

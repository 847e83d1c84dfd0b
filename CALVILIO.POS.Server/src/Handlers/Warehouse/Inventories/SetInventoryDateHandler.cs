/*
 * Changes the date of an inventory and returns it mapped for the sender's editing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class SetInventoryDateHandler(
    IInventoryRepository repository,
    IInventoryForEditionMapper mapper,
    IWarehouseCloseOutRepository warehouseCloseOutRepository)
    : AutoCommitMessageHandler<SetInventoryDateRequest>
{
    protected override AbstractMessage Process(SetInventoryDateRequest message)
    {
        var inventory = repository.GetForModification(message.InventoryId);

        // The date is set before the close-out check, so the check judges the inventory at its new
        // date; a closed warehouse stops the request.
        inventory.Date = message.Date;

        warehouseCloseOutRepository.AssertWarehouseIsNotClosed(inventory);

        return new SetInventoryDateResponse
        {
            Inventory = mapper.Map(inventory, message.Sender.UserId!.Value)
        };
    }
}

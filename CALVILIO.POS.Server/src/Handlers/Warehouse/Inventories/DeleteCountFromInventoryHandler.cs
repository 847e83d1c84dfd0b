/*
 * Removes one count from an inventory. The inventory is loaded for modification and refused if its
 * warehouse is closed for it. It is then given back every count except the one with the requested
 * id, flushed, and returned to the sending user mapped for editing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class DeleteCountFromInventoryHandler(
    IInventoryRepository repository,
    IInventoryForEditionMapper mapper,
    IWarehouseCloseOutRepository warehouseCloseOutRepository)
    : AutoCommitMessageHandler<DeleteCountFromInventoryRequest>
{
    protected override AbstractMessage Process(DeleteCountFromInventoryRequest message)
    {
        var inventory = repository.GetForModification(message.InventoryId);

        // The close-out check runs before any change, so a closed warehouse leaves the counts
        // untouched.
        warehouseCloseOutRepository.AssertWarehouseIsNotClosed(inventory);

        var counts = inventory.Counts.ToArray();

        inventory.AddCounts(counts.Where(x => x.Id != message.CountId).ToArray());

        UnitOfWork.Current.Flush();

        return new DeleteCountFromInventoryResponse
        {
            Inventory = mapper.Map(inventory, message.Sender.UserId!.Value)
        };
    }
}

/*
 * Deletes an inventory once the sending user is confirmed able to handle it, marks the loaded
 * object as deleted and records an audit event naming it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class DeleteInventoryHandler(
    IInventoryRepository inventoryRepository,
    IAuditEventDAO auditory,
    IWarehouseDocumentService service)
    : AutoCommitMessageHandler<DeleteInventoryRequest>
{
    protected override AbstractMessage Process(DeleteInventoryRequest message)
    {
        var inventory = inventoryRepository.GetForModification(message.Id);

        service.AssertUserCanHandleInventory(message.Sender.UserId!.Value, message.Id);

        // The audit text is built from the same loaded object after Delete and Deleted(), so it
        // names the inventory that was just removed.
        inventoryRepository.Delete(inventory);
        inventory.Deleted();
        auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Inventory_Delete, message)
            .Text(Res.Msg.MSG_INVENTORY_DELETED, [Audit.String(inventory)])
        );

        return new DeleteInventoryResponse();
    }
}

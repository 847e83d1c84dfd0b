/*
 * Produces an unsaved copy of an inventory for editing. The source is loaded read-only, the user's
 * access is checked, the inventory is mapped to the edit DTO and the fields that make it a new
 * document are reset. Nothing is stored here; the copy only becomes a record when the client sends
 * it through the save path.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.System;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class DuplicateInventoryHandler(
    IInventoryRepository repository,
    IInventoryForEditionMapper mapper,
    IWarehouseDocumentService service)
    : AbstractMessageHandler<DuplicateInventoryRequest>
{
    public override AbstractMessage Handle(DuplicateInventoryRequest message)
    {
        using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
        {
            var inventory = repository.GetForReadonly(message.Id);

            service.AssertUserCanHandleInventory(message.Sender.UserId!.Value, message.Id);

            var result = mapper.Map(inventory, message.Sender.UserId!.Value);

            // Id 0 is what SaveInventoryHandler treats as a new inventory, and Draft is the only
            // state that handler accepts.
            result.Id = 0;
            result.Date = SystemTime.Today();
            result.Reason = result.Reason.GetCopyOfText();
            result.State = InventoryState.Draft;

            tx.Commit();

            return new DuplicateInventoryResponse { Data = result };
        }
    }
}

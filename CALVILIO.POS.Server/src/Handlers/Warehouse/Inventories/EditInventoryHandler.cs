/*
 * Returns an inventory mapped for editing to a user allowed to handle it, and fails with a
 * localized not-found error when the id matches nothing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class EditInventoryHandler(
    IInventoryRepository repository,
    IInventoryForEditionMapper mapper,
    IWarehouseDocumentService service)
    : AbstractMessageHandler<EditInventoryRequest>
{
    public override AbstractMessage Handle(EditInventoryRequest message)
    {
        using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
        {
            var inventory = repository.GetForReadonly(message.Id);

            if (inventory == null)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_INVENTORY_NOT_FOUND));
            }

            // Existence is checked first, so an unknown id reports not found rather than an access
            // failure.
            service.AssertUserCanHandleInventory(message.Sender.UserId!.Value, message.Id);

            var result = new EditInventoryResponse { Data = mapper.Map(inventory, message.Sender.UserId!.Value) };

            // The transaction is rolled back rather than committed because the request only reads;
            // the response is already built, so discarding the transaction loses nothing.
            tx.Rollback();

            return result;
        }
    }
}

/*
 * Creates or updates a draft inventory from an edit DTO, flushes it, records an audit event with
 * its details and returns it mapped back for the sender.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using DBC = CALVILIO.Common.DBC;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class SaveInventoryHandler(IInventoryRepository repository, IAuditEventDAO auditory,
    IWarehouseRepository warehouseRepository,
    IMapper<Bus.Warehouse.DTOs.InventoryCountDTO, InventoryCount> countMapper,
    IInventoryForEditionMapper mapper)
    : AutoCommitMessageHandler<SaveInventoryRequest>
{
    protected override AbstractMessage Process(SaveInventoryRequest message)
    {
        var inventory = GetInventory(message.Data);

        repository.Save(inventory);

        // Flushing first means the audit entry and the returned DTO are built after the changes
        // have been sent to the database.
        UnitOfWork.Current.Flush();

        auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Inventory_Save, message)
            .Text(Res.Msg.MSG_INVENTORY_SAVED, [Audit.String(inventory)])
            .Details(Audit.Details(inventory)));

        return new SaveInventoryResponse
        {
            Data = mapper.Map(inventory, message.Sender.UserId!.Value)
        };
    }

    private Inventory GetInventory(Bus.Warehouse.DTOs.InventoryForEditionDTO dto)
    {
        // Id 0 marks a new inventory, such as the copy DuplicateInventoryHandler produces; any
        // other id is loaded for modification.
        var result = dto.Id == 0 ? new Inventory() : repository.GetForModification(dto.Id);

        // Any state other than Draft fails this check before a field is written, so inventories in
        // other states are never changed here.
        DBC.Check.Ensure(result.State == InventoryState.Draft, "Sólo puedo guardar inventarios con estado draft");

        // Only the day is kept, so a value with a 15:30 time becomes midnight of the same day.
        result.Date = dto.Date.Date;
        result.Reason = dto.Reason.Trim();
        result.Warehouse = warehouseRepository.FindById(dto.Warehouse.Id);
        result.AddCounts(dto.Counts.Select(countMapper.Map));

        return result;
    }
}

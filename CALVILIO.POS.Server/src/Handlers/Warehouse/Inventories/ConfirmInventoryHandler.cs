/*
 * Confirms an inventory from the client's edited copy. The sender must first pass the user check
 * for that inventory. The stored inventory is then updated from the DTO and confirmed using the
 * movement DAO, cost price provider and measurement repository. An audit event is recorded, and
 * the confirmed inventory is mapped back.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

using Audit = CALVILIO.POS.Server.Services.Audit;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories
{
	public class ConfirmInventoryHandler : AutoCommitMessageHandler<ConfirmInventoryRequest>
	{
		private readonly IInventoryRepository repository;
		private readonly IAuditEventDAO auditory;
		private readonly IInventoryForEditionMapper mapper;
		private readonly IMovementDAO movementDAO;
		private readonly ISystemOfMeasurementRepository somRepository;
		private readonly IMapper<Bus.Warehouse.DTOs.InventoryCountDTO, InventoryCount> countMapper;
		private readonly IWarehouseRepository warehouseRepository;
		private readonly ICostPriceProvider costPriceProvider;
		private readonly IWarehouseDocumentService service;

		public ConfirmInventoryHandler(
			IInventoryRepository repository,
			IAuditEventDAO auditory,
			IInventoryForEditionMapper mapper,
			IMovementDAO movementDAO,
			ISystemOfMeasurementRepository somRepository,
			IMapper<Bus.Warehouse.DTOs.InventoryCountDTO, InventoryCount> countMapper,
			IWarehouseRepository warehouseRepository,
			ICostPriceProvider costPriceProvider,
			IWarehouseDocumentService service)
		{
			this.repository = repository;
			this.auditory = auditory;
			this.mapper = mapper;
			this.movementDAO = movementDAO;
			this.somRepository = somRepository;
			this.countMapper = countMapper;
			this.warehouseRepository = warehouseRepository;
			this.costPriceProvider = costPriceProvider;
			this.service = service;
		}

		protected override AbstractMessage Process(ConfirmInventoryRequest request)
		{
			// This check runs before the inventory is loaded or changed, so a rejected user causes
			// no modification.
			service.AssertUserCanHandleInventory(request.Sender.UserId.Value, request.Inventory.Id);
			var inventory = GetInventory(request.Inventory);

			// The callback flushes the session after Confirm adds its lines, so those lines reach
			// the session before the rest of the confirmation continues.
			inventory.Confirm(
				dao: movementDAO,
				costPriceProvider: costPriceProvider,
				somRepository: somRepository,
				afterLinesAdded: () => UnitOfWork.CurrentSession.Flush());

			auditory.Register(Audit.Event(AuditEventType.Inventory_Confirm, request)
				.Text(Res.Msg.MSG_INVENTORY_CONFIRMED, Audit.String(inventory))
				.Details(Audit.Details(inventory)));

			return new ConfirmInventoryResponse { Inventory = mapper.Map(inventory, request.Sender.UserId.Value) };
		}

		/// <summary>
		/// The DTO fields overwrite the stored inventory. Date drops the time component, so a DTO
		/// date that includes a time of day is stored as midnight of that day. Reason is trimmed,
		/// which throws if Reason is null. The warehouse is reloaded by id, and the mapped counts
		/// are passed to AddCounts.
		/// </summary>
		private Inventory GetInventory(Bus.Warehouse.DTOs.InventoryForEditionDTO dto)
		{
			var inventory = repository.GetForModification(dto.Id);
			inventory.Date = dto.Date.Date;
			inventory.Reason = dto.Reason.Trim();
			inventory.Warehouse = warehouseRepository.FindById(dto.Warehouse.Id);
			inventory.AddCounts(dto.Counts.Select(countMapper.Map));
			return inventory;
		}
	}
}

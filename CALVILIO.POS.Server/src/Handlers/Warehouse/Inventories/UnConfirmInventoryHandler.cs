/*
 * Reverts a confirmed inventory to unconfirmed and records the action in the audit log. The steps
 * run in a fixed order: load the inventory for modification, verify the warehouse is not closed,
 * call UnConfirm on the entity, register an audit event built from the request and the inventory,
 * and return the inventory mapped for the requesting user.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories
{
    /// <summary>
    /// Handler para des-confirmar un inventario
    /// </summary>
    public class UnConfirmInventoryHandler : AutoCommitMessageHandler<UnConfirmInventoryRequest>
    {
        private readonly IInventoryRepository repository;
        /// <summary>
        /// Audit event store; every unconfirm that gets past the close-out check writes one event
        /// here.
        /// </summary>
        private readonly IAuditEventDAO auditory;
        private readonly IInventoryForEditionMapper mapper;
        private readonly IWarehouseCloseOutRepository warehouseCloseOutRepository;

        public UnConfirmInventoryHandler(IInventoryRepository repository, IAuditEventDAO auditory, IInventoryForEditionMapper mapper, IWarehouseCloseOutRepository warehouseCloseOutRepository)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.mapper = mapper;
            this.warehouseCloseOutRepository = warehouseCloseOutRepository;
        }

        protected override AbstractMessage Process(UnConfirmInventoryRequest request)
        {
            // As in the other inventory handlers, a closed warehouse leaves the inventory confirmed
            // and the request fails.
            var inventory = repository.GetForModification(request.Inventory.Id);
            warehouseCloseOutRepository.AssertWarehouseIsNotClosed(inventory);
            // UnConfirm runs before the audit event is built, so the event's text and details
            // describe the inventory in its unconfirmed state.
            inventory.UnConfirm();
            auditory.Register(Audit.Event(AuditEventType.Inventory_UnConfirm, request)
                .Text(Msg.MSG_INVENTORY_UNCONFIRMED, Audit.String(inventory))
                .Details(Audit.Details(inventory)));

            // The mapped inventory given back to the client already reflects the unconfirmed
            // state.
            return new UnConfirmInventoryResponse
            {
                Inventory = mapper.Map(inventory, request.Sender.UserId.Value)

            };
        }
    }
}

/*
 * Changes the reason on an existing inventory and returns that inventory in its editing form. The
 * inventory is loaded for modification, checked against the warehouse close-out, given the new
 * reason, and then mapped for the requesting user.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories
{
    /// <summary>
    /// Handler para actualizar el motivo de un inventario
    /// </summary>
    public class SetInventoryReasonHandler : AutoCommitMessageHandler<SetInventoryReasonRequest>
    {
        private readonly IInventoryRepository repository;
        private readonly IInventoryForEditionMapper mapper;
        private readonly IWarehouseCloseOutRepository warehouseCloseOutRepository;


        public SetInventoryReasonHandler(IInventoryRepository repository, IInventoryForEditionMapper mapper, IWarehouseCloseOutRepository warehouseCloseOutRepository)
        {
            this.repository = repository;
            this.mapper = mapper;
            this.warehouseCloseOutRepository = warehouseCloseOutRepository;
        }

        /// <summary>
        /// Devuelve el inventario modificado
        /// </summary>
        /// <param name="message">mensaje con el motivo y el id del inventario</param>
        /// <returns>respuesta con el inventario actualizado</returns>
        protected override AbstractMessage Process(SetInventoryReasonRequest message)
        {
            var inventory = repository.GetForModification(message.InventoryId);
            // The close-out check runs before the assignment, so a closed warehouse stops the
            // request before the reason is touched.
            warehouseCloseOutRepository.AssertWarehouseIsNotClosed(inventory);
            // The reason is copied as given; this handler does not check it for null or empty
            // text.
            inventory.Reason = message.Reason;

            // The response maps the same modified entity, so it already shows the new reason.
            return new SetInventoryReasonResponse
            {
                Inventory = mapper.Map(inventory, message.Sender.UserId.Value)
            };
        }

    }
}

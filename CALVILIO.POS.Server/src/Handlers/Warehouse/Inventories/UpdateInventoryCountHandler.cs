/*
 * Replaces the lines of one count inside an inventory with those sent by the client and returns
 * that count. The line DTOs are mapped to entities and passed with the count id and name to
 * UpdateCount, flushed, checked against the warehouse close-out, and the matching count is mapped
 * back out.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories
{
    /// <summary>
    /// Handler para actualizar un recuento a partir de una gestion
    /// </summary>
    public class UpdateInventoryCountHandler : AutoCommitMessageHandler<UpdateInventoryCountRequest>
    {
        private readonly IInventoryRepository repository;
        private readonly IMapper<InventoryCount, InventoryCountDTO> countMapper;
        private readonly IMapper<InventoryCountLineDTO, InventoryCountLine> countLineMapper;
        private readonly IWarehouseCloseOutRepository warehouseCloseOutRepository;

        public UpdateInventoryCountHandler(IInventoryRepository repository, IMapper<InventoryCount, InventoryCountDTO> countMapper, IMapper<InventoryCountLineDTO, InventoryCountLine> countLineMapper, IWarehouseCloseOutRepository warehouseCloseOutRepository)
        {
            this.repository = repository;
            this.countMapper = countMapper;
            this.countLineMapper = countLineMapper;
            this.warehouseCloseOutRepository = warehouseCloseOutRepository;
        }

        protected override AbstractMessage Process(UpdateInventoryCountRequest message)
        {
            var inventory = repository.GetForModification(message.InventoryId);

            inventory.UpdateCount(message.Count.Id, message.Count.Name, message.Count.Lines.Select(countLineMapper.Map).ToArray());

            // Flush writes the pending changes before the close-out check and the response mapping
            // run.
            UnitOfWork.Current.Flush();

            // Unlike the reason and unconfirm handlers, this check runs after the update is
            // applied; if it throws, no response is built.
            warehouseCloseOutRepository.AssertWarehouseIsNotClosed(inventory);

            return new UpdateInventoryCountResponse
            {
                Count = countMapper.Map(inventory.Counts.Single(c => c.Id == message.Count.Id))
            };
        }
    }
}

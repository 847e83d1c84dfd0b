/*
 * Replaces the lines of one inventory count. Request line DTOs are mapped to domain lines and
 * passed to the inventory's UpdateCount with the count's current name. The unit of work is then
 * flushed and the updated count is mapped back for the response.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories
{
    public class SetCountLinesHandler : AutoCommitMessageHandler<SetCountLinesRequest>
    {
        private readonly IInventoryRepository repository;
        private readonly IMapper<InventoryCount, InventoryCountDTO> countMapper;
        private readonly IMapper<InventoryCountLineDTO, InventoryCountLine> countLineMapper;

        public SetCountLinesHandler(IInventoryRepository repository,
                                    IMapper<InventoryCount, InventoryCountDTO> countMapper,
                                    IMapper<InventoryCountLineDTO, InventoryCountLine> countLineMapper)
        {
            this.repository = repository;
            this.countMapper = countMapper;
            this.countLineMapper = countLineMapper;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(SetCountLinesRequest message)
        {
            var inventory = repository.GetForModification(message.InventoryId);

            var countLines = message.ProductLines.Select(countLineMapper.Map);
            // The current name is looked up and passed so the update keeps it; if no count has
            // that id, the name passed is null. The lazily mapped lines are materialized here by
            // ToArray.
            inventory.UpdateCount(message.CountId, inventory.Counts.FirstOrDefault(c => c.Id == message.CountId)?.Name, countLines.ToArray());

            UnitOfWork.Current.Flush();

            // The count is looked up again after the update so the response reflects its new
            // lines.
            return new SetCountLinesResponse
            {
                Count = countMapper.Map(inventory.Counts.FirstOrDefault(c => c.Id == message.CountId))
            };
        }
    }
}

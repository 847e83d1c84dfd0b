/*
 * Renames one count of an inventory: it loads the inventory for modification, sets the new name on
 * the matching count, hands the counts back through AddCounts, saves and flushes the unit of work.
 */
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories
{
    public class SaveInventoryCountHeaderHandler: AutoCommitMessageHandler<SaveInventoryCountHeaderRequest>
    {
        private readonly IInventoryRepository inventoryRepository;

        public SaveInventoryCountHeaderHandler(IInventoryRepository inventoryRepository)
        {
            this.inventoryRepository = inventoryRepository;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(SaveInventoryCountHeaderRequest request)
        {
            var inventory = inventoryRepository.GetForModification(request.InventoryId);
            var counts = inventory.Counts.ToArray();

            // SingleOrDefault gives null when no count has the requested id, so setting Name then
            // throws; it also throws when two counts share that id.
            counts
                .SingleOrDefault(x => x.Id == request.InventoryCount.Id)
                .Name = request.InventoryCount.Name;

            inventory.AddCounts(counts);
            inventoryRepository.Save(inventory);

            UnitOfWork.Current.Flush();

            return new SaveInventoryCountHeaderResponse();
        }
    }
}

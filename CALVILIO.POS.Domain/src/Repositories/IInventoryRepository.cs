/*
 * Saves and deletes inventories, and loads one by id either for read-only use or for modification.
 */
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IInventoryRepository
    {
        void Save(Inventory inventory);
        Inventory GetForReadonly(int inventoryId);
        Inventory GetForModification(int inventoryId);
        void Delete(Inventory inventory);
    }
}

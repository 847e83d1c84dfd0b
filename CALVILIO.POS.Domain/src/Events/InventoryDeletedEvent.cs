/*
 * Event carrying an inventory that was deleted; the inventory is set once in the constructor and
 * is read-only from outside.
 */
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    public class InventoryDeletedEvent : DomainEvent
    {
        public Inventory Inventory { get; private set; }

        public InventoryDeletedEvent(Inventory inventory)
        {
            this.Inventory = inventory;
        }
    }
}

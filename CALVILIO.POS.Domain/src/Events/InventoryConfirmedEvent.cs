/*
 * Event carrying an inventory that was confirmed; the inventory is set once in the constructor and
 * is read-only from outside.
 */
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    public class InventoryConfirmedEvent : DomainEvent
    {
        public Inventory Inventory { get; private set; }

        public InventoryConfirmedEvent(Inventory inventory)
        {
            this.Inventory = inventory;
        }
    }
}

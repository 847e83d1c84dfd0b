using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the confirmation of an inventory is undone.
    /// </summary>
    public class InventoryConfirmedUndoneEvent : DomainEvent
    {
        public InventoryConfirmedUndoneEvent(Inventory inventory)
        {
            this.Inventory = inventory;
        }

        public Inventory Inventory { get; private set; }
    }
}

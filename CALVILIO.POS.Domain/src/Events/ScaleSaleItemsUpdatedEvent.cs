using CALVILIO.POS.Domain.ScaleSystem;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when sale items read from the scales are stored or marked as read.
    /// </summary>
    public class ScaleSaleItemsUpdatedEvent : DomainEvent
    {
        public ScaleSaleItemsUpdatedEvent(ScaleSaleItem[] items)
        {
            this.Items = items;
        }

        public ScaleSaleItem[] Items { get; private set; }
    }
}

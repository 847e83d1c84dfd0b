using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a sales order is frozen.
    /// </summary>
    public class SalesOrderFrozenEvent : DomainEvent
    {
        public SalesOrderFrozenEvent(SalesOrder order)
        {
            this.Order = order;
        }

        public SalesOrder Order { get; private set; }
    }
}

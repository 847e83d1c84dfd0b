using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a sales order is marked as processed.
    /// </summary>
    public class SalesOrderProcessedEvent : DomainEvent
    {
        public SalesOrderProcessedEvent(SalesOrder order)
        {
            this.Order = order;
        }

        public SalesOrder Order { get; private set; }
    }
}

using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a sales order is marked as unprocessed.
    /// </summary>
    public class SalesOrderUnprocessedEvent : DomainEvent
    {
        public SalesOrderUnprocessedEvent(SalesOrder order)
        {
            this.Order = order;
        }

        public SalesOrder Order { get; private set; }
    }
}

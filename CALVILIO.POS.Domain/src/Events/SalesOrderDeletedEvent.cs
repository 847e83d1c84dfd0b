using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a sales order is deleted.
    /// </summary>
    public class SalesOrderDeletedEvent : DomainEvent
    {
        public SalesOrderDeletedEvent(SalesOrder salesOrder)
        {
            this.SalesOrder = salesOrder;
        }

        public SalesOrder SalesOrder { get; private set; }
    }
}

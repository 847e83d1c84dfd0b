using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the customer of a sales order changes.
    /// </summary>
    public class SalesOrderCustomerChangedEvent : DomainEvent
    {
        public SalesOrderCustomerChangedEvent(SalesOrder order)
        {
            this.Order = order;
        }

        public SalesOrder Order { get; private set; }
    }
}

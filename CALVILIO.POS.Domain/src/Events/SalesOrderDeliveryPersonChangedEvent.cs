using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the delivery person of a sales order changes. Either person may be null.
    /// </summary>
    public class SalesOrderDeliveryPersonChangedEvent : DomainEvent
    {
        public SalesOrderDeliveryPersonChangedEvent(SalesOrder order, User oldDeliveryPerson, User newDeliveryPerson)
        {
            this.Order = order;
            this.OldDeliveryPerson = oldDeliveryPerson;
            this.NewDeliveryPerson = newDeliveryPerson;
        }

        public SalesOrder Order { get; private set; }
        public User OldDeliveryPerson { get; private set; }
        public User NewDeliveryPerson { get; private set; }
    }
}

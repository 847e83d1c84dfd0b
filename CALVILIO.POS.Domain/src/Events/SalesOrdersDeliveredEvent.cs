/*
 * Wraps a batch of sales orders reported as delivered in one event.
 */
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    public class SalesOrdersDeliveredEvent : DomainEvent
    {
        /// <summary>
        /// Holds the caller's array itself, so later changes to it show through DeliveredOrders.
        /// </summary>
        private readonly SalesOrder[] deliveredOrders;

        public SalesOrdersDeliveredEvent(SalesOrder[] deliveredOrders)
        {
            this.deliveredOrders = deliveredOrders;
        }

        public SalesOrder[] DeliveredOrders => deliveredOrders;
    }
}

using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a sales order is cancelled, with the terminal, the user and the reason.
    /// </summary>
    public class SalesOrderCancelledEvent : DomainEvent
    {
        public SalesOrderCancelledEvent(PosBase originPos, User user, string reason, SalesOrder salesOrder)
        {
            this.OriginPos = originPos;
            this.User = user;
            this.Reason = reason;
            this.SalesOrder = salesOrder;
        }

        public PosBase OriginPos { get; private set; }
        public User User { get; private set; }
        public string Reason { get; private set; }
        public SalesOrder SalesOrder { get; private set; }
    }
}

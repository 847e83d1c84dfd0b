using CALVILIO.POS.Domain.Loyalty;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the loyalty information of a ticket is removed by a user, with the removed information.
    /// </summary>
    public class LoyaltyInfoRemovedEvent : DomainEvent
    {
        public LoyaltyInfoRemovedEvent(Ticket ticket, int userId, LoyaltyInfo removedLoyaltyInfo)
        {
            this.Ticket = ticket;
            this.UserId = userId;
            this.removedLoyaltyInfo = removedLoyaltyInfo;
        }

        public Ticket Ticket { get; private set; }
        public int UserId { get; private set; }
        public LoyaltyInfo removedLoyaltyInfo { get; private set; }
    }
}

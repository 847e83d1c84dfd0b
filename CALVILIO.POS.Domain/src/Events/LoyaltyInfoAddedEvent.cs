using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when loyalty information is added to a ticket by a user.
    /// </summary>
    public class LoyaltyInfoAddedEvent : DomainEvent
    {
        public LoyaltyInfoAddedEvent(Ticket ticket, int userId)
        {
            this.Ticket = ticket;
            this.UserId = userId;
        }

        public Ticket Ticket { get; private set; }
        public int UserId { get; private set; }
    }
}

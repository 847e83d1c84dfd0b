/*
 * Carries both tickets of a join plus the POS and user involved, all set once in the constructor.
 * CouponListener reads only TargetTicket to reassign consumed coupons.
 */
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events {
    public class TicketsJointEvent : DomainEvent
    {
        public Ticket OriginTicket { get; private set; }
        public Ticket TargetTicket { get; private set; }
        public PosBase Pos { get; private set; }
        public User User { get; private set; }

        public TicketsJointEvent(Ticket origin, Ticket target, PosBase pos, User user)
        {
            OriginTicket = origin;
            TargetTicket = target;
            Pos = pos;
            User = user;
        }
    }
}

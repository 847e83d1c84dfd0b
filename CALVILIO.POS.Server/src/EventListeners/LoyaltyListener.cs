/*
 * Keeps loyalty rewards on a ticket in step with its loyalty info by passing each reward to the
 * loyalty service. Rewards are applied when info is added and unapplied when it is removed.
 */
using CALVILIO.POS.Infrastructure.Logging;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.EventListeners;
using CALVILIO.POS.Domain.Loyalty;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.EventListeners
{
    public class LoyaltyListener:
        IDomainEventListener<LoyaltyInfoAddedEvent>,
        IDomainEventListener<LoyaltyInfoRemovedEvent>
    {
        private readonly ILoyaltyService loyaltyService;

        public LoyaltyListener(ILoyaltyService loyaltyService)
        {
            this.loyaltyService = loyaltyService;
        }

        public void Notify(LoyaltyInfoAddedEvent args)
        {
            foreach (Reward reward in args.Ticket.LoyaltyInfo.Rewards)
            {
                loyaltyService.Apply(args.Ticket, reward, args.UserId);
            }
        }

        public void Notify(LoyaltyInfoRemovedEvent args)
        {
            // Rewards come from the removed info carried by the event, not from the ticket.
            foreach (Reward reward in args.removedLoyaltyInfo.Rewards)
            {
                loyaltyService.Unapply(args.Ticket, reward, args.UserId);
            }
        }
    }
}

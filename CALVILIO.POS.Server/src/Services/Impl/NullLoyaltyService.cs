/*
 * Satisfies ILoyaltyService with no effect: applying or removing rewards on tickets and submitting
 * invoices change nothing.
 */
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Loyalty;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class NullLoyaltyService : ILoyaltyService
    {
        public void Apply(Ticket ticket, Reward reward, int userId)
        {
        }

        public void Unapply(Ticket ticket, Reward reward, int userId)
        {
        }

        public void Submit(Invoice invoice)
        {
        }
    }
}

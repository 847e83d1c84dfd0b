/*
 * Applies one type of offer to a ticket under a schedule, up to a maximum number of applications,
 * with an opt-in flag for frozen tickets.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Offers
{
    public interface IOfferStrategy : IWithIdentity
    {
        OfferType Type { get; }
        ApplyOfferResult Apply(Schedule schedule, Ticket ticket, AppliedOffer appliedOffer, int maxApplications, bool applyOfferOnFrozenTickets = false);
    }
}

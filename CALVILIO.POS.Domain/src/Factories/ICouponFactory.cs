/*
 * Creates the coupons that a single ticket line produces.
 */
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Ordering;
using System.Collections.Generic;

namespace CALVILIO.POS.Domain.Factories
{
    public interface ICouponFactory
    {
        IEnumerable<Coupon> CreateFor(TicketLine line);
    }
}

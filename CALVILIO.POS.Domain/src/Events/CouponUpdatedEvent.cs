/*
 * Domain event carrying the updated Coupon, set in the constructor and exposed read-only.
 */
using CALVILIO.POS.Domain.Coupons;

namespace CALVILIO.POS.Domain.Events
{
    public class CouponUpdatedEvent : DomainEvent
    {
        public CouponUpdatedEvent(Coupon coupon)
        {
            this.Coupon = coupon;
        }

        public Coupon Coupon { get; }
    }
}

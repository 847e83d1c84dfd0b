/*
 * Declares a single read-only member, the PaymentPlatformType these settings belong to.
 */
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Restaurant
{
    public interface IPaymentPlatformSettings
    {
        public PaymentPlatformType PlatformType { get; }
    }
}

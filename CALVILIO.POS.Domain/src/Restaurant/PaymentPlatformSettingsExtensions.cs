/*
 * Casts payment platform settings to a concrete settings type; a mismatched type throws
 * InvalidCastException.
 */
namespace CALVILIO.POS.Domain.Restaurant
{
    public static class PaymentPlatformSettingsExtensions
    {
        public static T As<T>(this IPaymentPlatformSettings value) where T : IPaymentPlatformSettings
        {
            return (T) value;
        }
    }
}

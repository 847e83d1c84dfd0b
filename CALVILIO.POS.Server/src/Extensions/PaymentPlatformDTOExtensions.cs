/*
 * Reports whether payment-platform settings are unconfigured. Every credential field must be null
 * or empty, so a single filled field, such as only the Adyen ClientKey, makes the result false.
 */
using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Server.Extensions
{
    public static class PaymentPlatformDTOExtensions
    {
        public static bool IsEmpty(this UPaySettingsDTO settings)
        {
            return string.IsNullOrEmpty(settings.Merchant) && string.IsNullOrEmpty(settings.Key);
        }

        public static bool IsEmpty(this AdyenSettingsDTO settings)
        {
            return string.IsNullOrEmpty(settings.MerchantAccount) && string.IsNullOrEmpty(settings.ApiKey) && string.IsNullOrEmpty(settings.ClientKey);
        }
    }
}

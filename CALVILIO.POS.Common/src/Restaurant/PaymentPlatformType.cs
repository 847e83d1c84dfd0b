/*
 * Lists the supported payment platforms, each with a localization key for its display name.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

public enum PaymentPlatformType
{
    [LocalizableDescription("ENUM_PAYMENT_PLATFORM_TYPE_UPAY")]
    UPay,
    [LocalizableDescription("ENUM_PAYMENT_PLATFORM_TYPE_ADYEN")]
    Adyen,
}

/*
 * Two discount modes, a rate or a cash amount, with localization keys; Rate is zero and is the
 * default.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant
{
    public enum DiscountMode
    {
        [LocalizableDescription("ENUM_DISCOUNT_MODE_RATE")]
        Rate = 0,
        [LocalizableDescription("ENUM_DISCOUNT_MODE_CASH")]
        Cash = 1
    }
}

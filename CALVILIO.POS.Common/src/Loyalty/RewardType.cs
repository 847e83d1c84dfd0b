/*
 * Four loyalty reward kinds with localization keys; CashDiscount is zero, so an unset reward type
 * reads as a cash discount.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Loyalty
{
    public enum RewardType
    {
        [LocalizableDescription("ENUM_REWARD_TYPE_CASH_DISCOUNT")]
        CashDiscount = 0,
        [LocalizableDescription("ENUM_REWARD_TYPE_DISCOUNT_RATE")]
        DiscountRate = 1,
        [LocalizableDescription("ENUM_REWARD_TYPE_NAMED_DISCOUNT")]
        NamedDiscount = 2,
        [LocalizableDescription("ENUM_REWARD_TYPE_OFFER")]
        Offer = 3
    }
}

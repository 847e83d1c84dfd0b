/*
 * Two granularities for applying a discount strategy, with localization keys; Groups is zero and
 * is the default.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Offers
{
    public enum DiscountStrategyApplyBy
    {
        [LocalizableDescription("ENUM_DISCOUNT_STRATEGY_APPLY_BY_GROUPS")]
        Groups = 0,

        [LocalizableDescription("ENUM_DISCOUNT_STRATEGY_APPLY_BY_UNITS")]
        Units = 1
    }
}

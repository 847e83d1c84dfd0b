/*
 * Selects whether a kitchen display works in fast-food or restaurant style, each style with a
 * localized label.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

public enum KitchenDisplayType
{
    [LocalizableDescription("ENUM_KITCHEN_DISPLAY_TYPE_FAST_FOOD")]
    FastFood,

    [LocalizableDescription("ENUM_KITCHEN_DISPLAY_TYPE_RESTAURANT")]
    Restaurant
}

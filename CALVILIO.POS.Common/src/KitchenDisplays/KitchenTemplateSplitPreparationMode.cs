/*
 * Three ways kitchen templates split preparations, each with a localization key; ByDefault holds
 * zero, which is what an uninitialised field of this type contains.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.KitchenDisplays
{
    public enum KitchenTemplateSplitPreparationMode
    {
        [LocalizableDescription("ENUM_KITCHEN_TEMPLATE_SPLIT_PREPARATION_MODE_BY_DEFAULT")]
        ByDefault = 0,

        [LocalizableDescription("ENUM_KITCHEN_TEMPLATE_SPLIT_PREPARATION_MODE_BY_ORDER")]
        ByOrder = 1,

        [LocalizableDescription("ENUM_KITCHEN_TEMPLATE_SPLIT_PREPARATION_MODE_BY_LINES")]
        ByLines = 2
    }
}

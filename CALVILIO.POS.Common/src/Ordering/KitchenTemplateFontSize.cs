/*
 * Two kitchen template font sizes with localization keys; Regular is zero and is the default.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Ordering
{
    public enum KitchenTemplateFontSize
    {
        [LocalizableDescription("ENUM_KITCHEN_TEMPLATE_FONT_SIZE_REGULAR")]
        Regular = 0,

        [LocalizableDescription("ENUM_KITCHEN_TEMPLATE_FONT_SIZE_LARGE")]
        Large = 1
    }
}

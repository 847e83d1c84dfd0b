/*
 * Three ways a kitchen display preparation triggers printing, each with a localization key; Manual
 * is zero, so an unset mode means printing by hand.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.KitchenDisplays
{
    public enum DisplayPreparationPrintMode
    {
        [LocalizableDescription("ENUM_DISPLAY_PREPARATION_PRINT_MODE_MANUAL")]
        Manual = 0,
        [LocalizableDescription("ENUM_DISPLAY_PREPARATION_PRINT_MODE_ON_COMPLETE")]
        OnComplete = 1,
        [LocalizableDescription("ENUM_DISPLAY_PREPARATION_PRINT_MODE_ON_COMPLETE_LINE")]
        OnCompleteLine = 2
    }
}

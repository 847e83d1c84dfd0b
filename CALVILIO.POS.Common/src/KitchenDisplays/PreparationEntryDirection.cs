/*
 * Two entry directions for preparations, with localization keys; Right is zero and is the default.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.KitchenDisplays
{
    public enum PreparationEntryDirection
    {
        [LocalizableDescription("ENUM_PREPARATION_ENTRTY_DIRECTION_RIGHT")]
        Right = 0,

        [LocalizableDescription("ENUM_PREPARATION_ENTRTY_DIRECTION_LEFT")]
        Left = 1
    }
}

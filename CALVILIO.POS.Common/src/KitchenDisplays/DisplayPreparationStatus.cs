/*
 * Two-state preparation progress flag with localization keys; Pending is zero, so a new value
 * starts out pending.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.KitchenDisplays
{
    public enum DisplayPreparationStatus
    {
        [LocalizableDescription("ENUM_DISPLAY_PREPARATION_STATUS_PENDING")]
        Pending = 0,

        [LocalizableDescription("ENUM_DISPLAY_PREPARATION_STATUS_DONE")]
        Done = 1
    }
}

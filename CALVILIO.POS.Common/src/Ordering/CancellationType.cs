/*
 * Three cancellation reasons with localization keys; UnPaid is zero, so a default value reads as
 * an unpaid cancellation.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Ordering
{
    public enum CancellationType
    {
        [LocalizableDescription("ENUM_CANCELLATION_TYPE_UNPAID")]
        UnPaid = 0,

        [LocalizableDescription("ENUM_CANCELLATION_TYPE_ERROR")]
        Error = 1,
        
        [LocalizableDescription("ENUM_CANCELLATION_TYPE_OTHERS")]
        Other = 2
    }
}

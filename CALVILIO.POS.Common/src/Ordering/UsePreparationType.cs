/*
 * Two preparation sources with localization keys; FromMain is zero and is the default.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Ordering
{
    public enum UsePreparationType
    {
        [LocalizableDescription("ENUM_USE_PREPARATION_TYPE_FROM_MAIN")]
        FromMain = 0,
        [LocalizableDescription("ENUM_USE_PREPARATION_TYPE_FROM_ADDIN")]
        FromAddin = 1
    }
}

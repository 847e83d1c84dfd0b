/*
 * Distinguishes restoring a backup made by this installation from one made by another
 * installation; each value carries a localization key for its description.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.Configuration.Impl
{
    public enum RestoreMode
    {
        
        [LocalizableDescription("ENUM_RESTORE_MODE_SAME_LOCAL") ]
        FromSameInstallation ,
        [LocalizableDescription("ENUM_RESTORE_MODE_OTHER_LOCAL")]
        FromOtherInstallation
    }
}

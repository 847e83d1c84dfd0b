/*
 * Four license kinds with localization keys; Invalid holds zero, so an unset or default value
 * reads as invalid rather than as any usable kind.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Licensing
{
    public enum LicenseType
    {
        [LocalizableDescription("ENUM_LICENSE_TYPE_INVALID")]
        Invalid = 0,

        [LocalizableDescription("ENUM_LICENSE_TYPE_DEMO")]
        Demo = 1,

        [LocalizableDescription("ENUM_LICENSE_TYPE_REGULAR")]
        Regular = 2,

        [LocalizableDescription("ENUM_LICENSE_TYPE_LITE")]
        Lite = 3,
    }
}

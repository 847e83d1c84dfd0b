/*
 * Three licensing modes with localization keys; Perpetual is zero, so an unset value reads as
 * perpetual.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Licensing
{
    public enum LicensingMode
    {
        [LocalizableDescription("ENUM_LICENSING_MODE_PERPETUAL")]
        Perpetual = 0,
        [LocalizableDescription("ENUM_LICENSING_MODE_TEMPORARY")]
        Temporary = 1,
        [LocalizableDescription("ENUM_LICENSING_MODE_SUBSCRIPTION")]
        Subscription = 2
    }
}

/*
 * Two targets for custom permissions, the admin side and the POS, with localization keys; Admin is
 * zero.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant
{
    public enum CustomPermissionApplicationType
    {
        [LocalizableDescription("ENUM_CUSTOM_PERMISSION_APPLICATION_TYPE_ADMIN")]
        Admin = 0,

        [LocalizableDescription("ENUM_CUSTOM_PERMISSION_APPLICATION_TYPE_POS")]
        Pos = 1
    }
}

/*
 * Two ways to add add-ins across units, with localization keys; UseSameAddinForAll is zero and is
 * the default.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant
{
    public enum AddinRoleAdditionMode
    {
        [LocalizableDescription("ENUM_ADDIN_ROLE_ADDITION_MODE_USE_SAME_ADDIN_FOR_ALL")]
        UseSameAddinForAll = 0,

        [LocalizableDescription("ENUM_ADDIN_ROLE_ADDITION_MODE_CHOOSE_DIFFERENTE_ADDIN_PER_UNIT")]
        ChooseDifferentAddinPerUnit = 1
    }
}

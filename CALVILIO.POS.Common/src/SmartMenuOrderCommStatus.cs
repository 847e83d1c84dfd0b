/*
 * States of smart menu order communication, each with a localization key; Disabled is 0, so an
 * unset value means disabled.
 */
namespace CALVILIO.POS.Common
{
    public enum SmartMenuOrderCommStatus
    {
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_SMART_MENU_ORDER_COMM_STATUS_DISABLED")]
        Disabled,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_SMART_MENU_ORDER_COMM_STATUS_ENABLED")]
        Enabled,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_SMART_MENU_ORDER_COMM_STATUS_SUSPENDED")]
        Suspended
    }
}

/*
 * Names four kinds of smart menu order settings, each tagged with a localization key for its
 * displayed text. The values follow declaration order from 0, so reordering members changes their
 * numbers.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Delivery
{
    public enum SmartMenuOrderSettingsType
    {
        [LocalizableDescription("ENUM_SMART_MENU_ORDER_SETTINGS_TYPE_SCAN_AND_PAY")]
        ScanAndPay,
        [LocalizableDescription("ENUM_SMART_MENU_ORDER_SETTINGS_TYPE_DELIVERY")]
        Delivery,
        [LocalizableDescription("ENUM_SMART_MENU_ORDER_SETTINGS_TYPE_TAKE_AWAY")]
        TakeAway,
        [LocalizableDescription("ENUM_SMART_MENU_ORDER_SETTINGS_TYPE_TABLE_ORDER")]
        TableOrder
    }
}

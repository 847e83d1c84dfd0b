/*
 * Names three smart menu order types, each with a localization key; values follow declaration
 * order, so Table is 0.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Delivery
{
    public enum SmartMenuOrderType
    {
        [LocalizableDescription("ENUM_SMART_MENU_ORDER_TYPE_TABLE")]
        Table,
        [LocalizableDescription("ENUM_SMART_MENU_ORDER_TYPE_DELIVERY")]
        Delivery,
        [LocalizableDescription("ENUM_SMART_MENU_ORDER_TYPE_TAKE_AWAY")]
        TakeAway
    }
}

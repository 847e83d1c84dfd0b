/*
 * Four sales order kinds with localization keys; Standard is zero, so an order whose type is never
 * set counts as standard.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Ordering
{
    public enum SalesOrderType
    {
        [LocalizableDescription("ENUM_SALES_ORDER_TYPE_STANDARD")]
        Standard = 0,

        [LocalizableDescription("ENUM_SALES_ORDER_TYPE_DELIVERY")]
        Delivery = 1,

        [LocalizableDescription("ENUM_SALES_ORDER_TYPE_TAKE_AWAY")]
        TakeAway = 2,

        [LocalizableDescription("ENUM_SALES_ORDER_TYPE_TABLE")]
        Table = 3
    }
}

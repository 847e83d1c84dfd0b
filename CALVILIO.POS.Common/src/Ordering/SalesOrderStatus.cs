/*
 * Three sales order states with localization keys; Completed is zero, so a default value reads as
 * completed rather than as Pending, which holds two.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Ordering
{
    public enum SalesOrderStatus
    {
        [LocalizableDescription("ENUM_SALES_ORDER_STATUS_CLOSED")]
        Completed = 0,
        [LocalizableDescription("ENUM_SALES_ORDER_STATUS_CANCELLED")]
        Cancelled = 1,
        [LocalizableDescription("ENUM_SALES_ORDER_STATUS_PENDING")]
        Pending = 2
    }
}

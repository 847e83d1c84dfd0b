/*
 * Treats Delivery and TakeAway orders as take-out, and every other order type as not.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Domain.Ordering
{
    public static class SalesOrderTypeExtension
    {
        public static bool IsTakeOut(this SalesOrderType type)
        {
            return type.IsIn(SalesOrderType.Delivery, SalesOrderType.TakeAway);
        }
    }
}

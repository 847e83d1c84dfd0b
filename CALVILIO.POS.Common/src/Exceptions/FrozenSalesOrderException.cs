/*
 * Exception carrying the id of a sales order that can no longer be changed. Its default message is
 * localized text.
 */
using System;
using static CALVILIO.POS.Common.Localization.Localize;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Common.Exceptions
{
    public class FrozenSalesOrderException : Exception
    {
        public int OrderId { get; }

        public FrozenSalesOrderException(int orderId) : this(orderId, Text(Msg.MSG_SALES_ORDER_IS_FROZEN))
        {
        }

        public FrozenSalesOrderException(int orderId, string message) : base(message)
        {
            OrderId = orderId;
        }
    }
}

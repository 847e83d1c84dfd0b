/*
 * String constants that name card transaction kinds. Five of the seven base kinds have a cancel
 * counterpart whose value adds a Cancel prefix; the two sales-order kinds have none.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor
{
    public static class TransactionType
    {
        /// <summary>
        /// Each constant's value matches its name in PascalCase, for example PRE_REFUND is
        /// "PreRefund".
        /// </summary>
        public const string PAY = "Pay";
        public const string CANCEL_PAY = "CancelPay";
        public const string REFUND = "Refund";
        public const string CANCEL_REFUND = "CancelRefund";
        public const string PRE_PAY = "PrePay";
        public const string CANCEL_PRE_PAY = "CancelPrePay";
        public const string PRE_REFUND = "PreRefund";
        public const string CANCEL_PRE_REFUND = "CancelPreRefund";
        public const string ADD_TIP = "AddTip";
        public const string CANCEL_ADD_TIP = "CancelAddTip";
        public const string PAY_SALESORDER = "PaySalesOrder";
        public const string REFUND_SALESORDER = "RefundSalesOrder";
    }
}

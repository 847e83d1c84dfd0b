/*
 * Checks tender payments against the amount due and works out change. CanPay validates the set,
 * GetChangeAmount gives the change, and GetChangeMethodId gives the method the change is returned
 * in. Sizes are compared by absolute value so that a negative amount due with negative payments
 * follows the same rules. HasVoucherCompatiblePayments runs first in both CanPay and
 * GetChangeMethodId.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Localization;
using System.Linq;

namespace CALVILIO.POS.Common.Ordering
{
    public class PaymentCalculator
    {
        public decimal GetChangeAmount(IPayment[] payments, decimal amountToPay)
        {
            bool isPositiveAmount = amountToPay >= decimal.Zero;
            decimal changeAmount = payments.Where(x => x.GiveChange).Sum(x => x.Amount);
            decimal notChangeAmount = payments.Where(x => !x.GiveChange).Sum(x => x.Amount);
            decimal paidAmount = changeAmount + notChangeAmount;

            // When payments do not exceed the amount due in size, there is no change.
            if (System.Math.Abs(amountToPay) >= System.Math.Abs(paidAmount))
            {
                return decimal.Zero;
            }

            // Change is capped by what GiveChange payments supplied: a due amount of 50 paid with
            // a card of 58 (no change) and cash of 5 is 13 over, but only 5 is returned. For
            // negative amounts Max picks the value nearer zero.
            decimal realChangeAmount = paidAmount - amountToPay;

            if (!isPositiveAmount)
            {
                return System.Math.Max(realChangeAmount, changeAmount);
            }
            return System.Math.Min(realChangeAmount, changeAmount);

        }

        public bool CanPay(IPayment[] payments, decimal amountToPay, out string errorMessage)
        {
            if(!this.HasVoucherCompatiblePayments(payments, amountToPay, out errorMessage))
            {
                return false;
            }

            decimal paidAmount = payments.Sum(payment => payment.Amount);
            decimal overPaidAmountWithoutChange = payments.Where(payment => !payment.AllowOverPaid).Sum(payment => payment.Amount);

            // Holds the last nonzero payment that may not overpay, or an empty string if there is
            // none, for the overpay message.
            string lastPaymentMethod = payments.LastOrDefault(payment => !payment.AllowOverPaid && payment.Amount != decimal.Zero)?.MethodName ?? "";

            errorMessage = "";

            // Payments without AllowOverPaid may not exceed the due amount in size: with 30 due, a
            // card payment of 35 fails even when nothing else is paid. This check runs before the
            // shortfall check.
            if (System.Math.Abs(overPaidAmountWithoutChange) > System.Math.Abs(amountToPay))
            {
                errorMessage = Localize.Text(Res.Msg.MSG_OVER_PAID_AMOUNT_NOT_SUPPORTED, lastPaymentMethod);
                return false;
            }
            else if (System.Math.Abs(paidAmount) < System.Math.Abs(amountToPay))
            {
                errorMessage = Localize.Text(Res.Msg.MSG_NOT_ENOUGH_PAID_AMOUNT);
                return false;
            }

            string[] methodsNotAllowTip = payments.Where(x => !x.RegisterTip && x.TipAmount != decimal.Zero).Select(x => x.MethodName).ToArray();
            if (methodsNotAllowTip.Any())
            {
                errorMessage = Localize.Text(Res.Msg.MSG_METHOD_NOT_ALLOW_TIP, string.Join(", ", methodsNotAllowTip));
                return false;
            }

            return true;
        }

        private bool HasVoucherCompatiblePayments(IEnumerable<IPayment> payments, decimal amountToPay, out string errorMessage)
        {
            decimal overPaidVoucherAmount = payments.Where(x => x.IsRefundVoucher).Sum(x => x.Amount);
            decimal overPaidAmount = payments.Where(x => !x.IsRefundVoucher).Sum(x => x.Amount);

            // Fails only when the voucher sum is nonzero, covers the due amount by itself, and the
            // other payments do not net to zero. With 30 due, a voucher of 40 plus a card of 10
            // fails, while the voucher alone passes. First finds a match because a nonzero voucher
            // sum requires at least one voucher.
            errorMessage = overPaidVoucherAmount != decimal.Zero && System.Math.Abs(overPaidVoucherAmount) >= System.Math.Abs(amountToPay) && overPaidAmount != decimal.Zero
                ? Localize.Text(Res.Msg.MSG_OVER_PAID_AMOUNT_NOT_SUPPORTED_WITH_ANOTHER_PAYMENTS, payments.First(x => x.IsRefundVoucher).MethodName) 
                : "";

            return string.IsNullOrEmpty(errorMessage);
        }

        public Maybe<int> GetChangeMethodId(IPayment[] payments, decimal amountToPay)
        {
            if (this.GetChangeAmount(payments, amountToPay) == decimal.Zero)
                return Maybe<int>.Empty;

            if (!this.HasVoucherCompatiblePayments(payments, amountToPay, out string _))
                return Maybe<int>.Empty;


            decimal overPaidVoucherAmount = payments.Where(x => x.IsRefundVoucher).Sum(x => x.Amount);
            
            if (overPaidVoucherAmount == decimal.Zero)
            {
                return 1;
            }

            var voucherPayment = payments.First(x => x.IsRefundVoucher);

            // Here the check has passed with a nonzero voucher sum. If the voucher exceeds the
            // amount, the other payments net to zero and change comes from the voucher; otherwise
            // it goes to method id 1 when any cash was taken.
            if (System.Math.Abs(overPaidVoucherAmount) > System.Math.Abs(amountToPay))
            {
                return voucherPayment.MethodId;
            }

            decimal cashAmount = payments.Where(x => x.IsCash).Sum(x => x.Amount);

            return cashAmount != decimal.Zero ? 1 : voucherPayment.MethodId;
        }
    }
}

/*
 * Evaluates proposed payments for a payment screen without throwing on invalid ones. It gathers
 * the calculator error and the slave/master cash-control violations into one comma-separated
 * message. It returns that message with the paid, pending, change and tip amounts, plus whether
 * the master POS has enough cash for change. Only the rule that amounts are non-negative is
 * enforced as a contract. The enough-change rule differs between sales and refunds.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Ordering {

    public class PaymentsChecker {

        private readonly PaymentCalculator calculator;

        public PaymentsChecker() {
            this.calculator = new PaymentCalculator();
        }

        public Result Check(PosBase pos, decimal amountToPay, IPayment[] payments, bool isForRefund) {
            CALVILIO.Common.DBC.Check.Require(amountToPay >= 0 && payments.All(x => x.Amount + x.TipAmount >= 0), "Sólo trabajamos con pagos y cantidades en positivo. Son comprobaciones de las pantallas de pago del cliente");            
            var sb = new List<string>();

            string errorMessage;
            // The boolean result is ignored. Only the error message is used, and it is reported in
            // Result instead of stopping the check.
            this.calculator.CanPay(payments, amountToPay, out errorMessage);
            var changeAmount = calculator.GetChangeAmount(payments, amountToPay);
            // This is true only when a change method exists and it is cash; with no change method
            // it is false.
            var isCashChangePayment = calculator.GetChangeMethodId(payments, amountToPay).Convert(methodId => (int)CashMethod.Cash == methodId).GetValueOr(false);
            
            var paidAmount = payments.Sum(p => p.Amount);
            var tipAmount = payments.Sum(x=> x.TipAmount);
            // Pending never goes negative: paying 50 against 40 due gives 0, and paying 30 gives
            // 10. Tips are summed apart and do not count as paid.
            var pendingAmount = paidAmount >= amountToPay ? decimal.Zero : amountToPay - paidAmount;
            var thereIsEnoughChange = IsThereEnoughChange(amountToPay, payments, pos.Master.CurrentAmount, isForRefund);

            if (!string.IsNullOrEmpty(errorMessage)) sb.Add(errorMessage);
            // A slave POS whose master has cash control enabled may not take cash, so any non-zero
            // cash payment adds a message.
            if (payments.Any(x => x.IsCash && x.Amount != decimal.Zero) && pos.IsSlave && pos.Master.CashControl.Enabled) sb.Add(Localize.Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_INVALID_SLAVE_CASH_OPERATION));
            if (changeAmount > decimal.Zero & isCashChangePayment && pos.IsSlave && pos.Master.CashControl.Enabled) sb.Add(Localize.Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_CANNOT_GIVE_CHANGE_ON_SLAVE_WITH_MASTER_WITH_CASH_CONTROL));

            return new Result(string.Join(",", sb.ToArray()), paidAmount, pendingAmount, changeAmount, tipAmount, thereIsEnoughChange);
        }
        private decimal GetCashAmount(IEnumerable<IPayment> payments) {
            return payments.Where(p => p.IsCash).Sum(p => p.Amount);
        }
        
        private bool IsThereEnoughChange(decimal amount, IPayment[] payments , decimal maxAvailableChange , bool isRefund = false) {
            // With no change method the check falls back to cash, so the cash checks still run. A
            // non-cash change method always counts as covered.
            if (this.calculator.GetChangeMethodId(payments, amount).GetValueOr((int) CashMethod.Cash) != (int) CashMethod.Cash) {
                return true;
            }
            var totalCashAmount = GetCashAmount(payments);
            var changeAmount = this.calculator.GetChangeAmount(payments, amount);
            
            // Si el cambio es 0 y no es un refund, entonces es pago total, no se da cambio.
            if (changeAmount == decimal.Zero && !isRefund) {
                return true;
            }
            if (isRefund){
                // No pagan nada en efectivo y no devuelven nada
                if(totalCashAmount == decimal.Zero) return true;

                // Para poder hacer un refund, tiene que haber llegado con efectivo.
                // Da error si tenemos menos efectivo del que nos han entregado.
                var refundedAmount = maxAvailableChange + changeAmount;
                // Refund example: with 50 in the drawer, change 20 and 80 received in cash, 70 is
                // less than 80, so the result is false.
                return refundedAmount >= totalCashAmount;
            }
           
            // Sale example: with 5 in the drawer, 20 handed over in cash and 15 change due, 25 is
            // at least 15, so the result is true. The cash just received counts as available for
            // change.
            return maxAvailableChange + totalCashAmount >= changeAmount;
        }
        
        /// <summary>
        /// An immutable outcome of Check; ErrorMessage is empty when no problem was found.
        /// </summary>
        public class Result {
            private readonly string errorMessage;
            private readonly decimal paidAmount;
            private readonly decimal pendingAmount;
            private readonly decimal changeAmount;
            private readonly decimal tipAmount;
            private readonly bool thereIsEnoughChange;

            public Result(string errorMessage, decimal paidAmount, decimal pendingAmount, decimal changeAmount, decimal tipAmount, bool thereIsEnoughChange) {
                this.errorMessage = errorMessage;
                this.paidAmount = paidAmount;
                this.pendingAmount = pendingAmount;
                this.changeAmount = changeAmount;
                this.tipAmount = tipAmount;
                this.thereIsEnoughChange = thereIsEnoughChange;
            }
            public string ErrorMessage{
                get { return this.errorMessage; }
            }

            public decimal PaidAmount {
                get { return paidAmount; }
            }

            public decimal PendingAmount{
                get { return pendingAmount; }
            }

            public decimal ChangeAmount{
                get { return changeAmount; }
            }

            public decimal TipAmount{
                get { return tipAmount; }
            }

            public bool ThereIsEnoughChange {
                get { return this.thereIsEnoughChange;}
            }
        }
    }
}

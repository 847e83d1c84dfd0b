/*
 * Turns collected amounts into DocumentPayment records for a document. Build first checks the
 * payments against the amount due with PaymentCalculator and throws InvalidPaymentException if
 * they are rejected. It then asks which method gives change and requires that method to be among
 * the payments. Change is attached to the first payment with that method only. Payments with no
 * paid amount, no change and no tip produce no record.
 */
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Domain.Ordering {

    public class PaymentsBuilder {

        private readonly CollectAmount[] payments;
        private readonly DateTime creationDate;
        private readonly decimal amountToPay;
        private readonly PaymentCalculator calculator = new PaymentCalculator();

        public PaymentsBuilder(DateTime creationDate, decimal amountToPay, IEnumerable<CollectAmount> payments) {
            this.creationDate = creationDate;
            this.amountToPay = amountToPay;
            // The payments are copied into an array once, so validation, the change lookup and the
            // loop all read the same snapshot even if the source sequence is lazy.
            this.payments = payments.ToArray();
        }

        public IEnumerable<DocumentPayment> Build() {
            AssertPaymentsAreValid(payments, amountToPay);

            var changeMethodId = calculator.GetChangeMethodId(payments, amountToPay);
            changeMethodId.Apply(
                id => CALVILIO.Common.DBC.Check.Require(payments.Any(x => x.Method.Id == id),
                                                       "Si hay que dar cambio, es necesario tener la forma de pago en los DocumentPayment")
            );

            var changeAssigned = false;
            var createdPayments = new List<DocumentPayment>();

            foreach (var payment in payments) {
                // Once one payment carries the change, every later payment gets zero, even with
                // the same method. Example: if the calculator reports 10 in cash change and there
                // are two cash entries, only the first gets 10.
                var changeAmount = changeAssigned ? decimal.Zero : GetChangeAmount(payment, amountToPay, changeMethodId);
                changeAssigned = changeAssigned || changeAmount != decimal.Zero;

                if (payment.Paid != decimal.Zero || changeAmount != decimal.Zero || payment.Tip != decimal.Zero) {
                    createdPayments.Add(new DocumentPayment(payment.OriginPos.Master, creationDate, payment.Method, payment.Paid, changeAmount, payment.Tip, payment.ExtraInformation, payment.CardTransaction));
                }
            }

            return createdPayments;
        }

        private decimal GetChangeAmount(IPayment payment, decimal amountToPay, CALVILIO.POS.Common.Maybe<int> changeMethodId) {
            // The change is zero when there is no change method or the method differs from this
            // payment's. Otherwise it is the full change amount from the calculator.
            return changeMethodId.Convert(id => id == payment.MethodId).GetValueOr(false) ? calculator.GetChangeAmount(payments, amountToPay) : decimal.Zero;
        }

        private void AssertPaymentsAreValid(IEnumerable<IPayment> payments, decimal amountToPay) {
            string unused;
            // The message that CanPay fills in is inserted into the localized exception text.
            if (!calculator.CanPay(payments.ToArray(), amountToPay, out unused)) {
                throw new InvalidPaymentException(Localize.Text(Res.Msg.MSG_INVALID_PAYMENT_METHOD,unused));
            }
        }
    }
}

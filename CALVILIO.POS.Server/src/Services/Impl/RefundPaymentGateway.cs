/*
 * Base class for refund gateways tied to one card transaction type. Subclasses provide the type
 * and the provider-side refund, which returns a CardTransaction. The explicit interface method
 * wraps that transaction in a reversing DocumentPayment.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Documents;
using System.Linq;

namespace CALVILIO.POS.Server.Services.Impl
{
    public abstract class RefundPaymentGateway : IRefundPaymentGateway
    {
        protected abstract CardTransaction Refund(DocumentPayment payment);
        protected abstract CardTransactionType CardTransactionType { get; }

        public Maybe<DocumentPayment> GetPaymentToRefund(System.Collections.Generic.IEnumerable<DocumentPayment> payments)
        {
            // Matches by the payment's card transaction type. More than one match throws.
            return payments.SingleOrDefault(p => p.CardTransaction.TransactionType == CardTransactionType);
        }
        
        DocumentPayment IRefundPaymentGateway.Refund(DocumentPayment payment)
        {
            // Refuses a payment whose transaction type is not this gateway's.
            Check.Require(payment.CardTransaction.TransactionType == CardTransactionType, "Se ha intentando devolver un pago que no era de {0}".F(CardTransactionType.GetDescription()));
            // The refund payment reverses the paid, change and tip amounts, is stamped with the
            // current system time, and carries the subclass's refund transaction.
            return new DocumentPayment(payment.Pos, SystemTime.Now(), payment.Method, -payment.PaidAmount, -payment.ChangeAmount, -payment.TipAmount, "", Refund(payment));
        }
    }
}

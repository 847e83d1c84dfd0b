/*
 * Represents one amount collected at a POS with a payment method, plus an optional tip, extra text
 * and card transaction. Most IPayment members simply forward to the payment method. The object is
 * immutable and compares by value over method, amounts, extra information and card transaction.
 */
using System;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Documents
{
    public class CollectAmount : IPayment
    {
        private readonly PaymentMethod method;
        private readonly decimal paid;
        private readonly decimal tip;
        private readonly string extraInformation;
        private readonly CardTransaction cardTransaction;
        private readonly PosBase originPos;
        /// <summary>
        /// Cash-ness is a property of the payment method, not of the individual amount.
        /// </summary>
        bool IPayment.IsCash { get { return method.IsCash; } }
        /// <summary>
        /// paid and tip are not range-checked, so they can be negative; ConvertToStandardParams
        /// passes negated amounts when building refunds.
        /// </summary>
        public CollectAmount(PosBase originPos, PaymentMethod method, Decimal paid, decimal tip = 0, string extraInformation = "", CardTransaction cardTransaction = null)
        {
            CALVILIO.Common.DBC.Check.Require(originPos != null, "El TPV de origen no puede ser nulo");
            CALVILIO.Common.DBC.Check.Require(method != null, "El método no puede ser nulo");
            CALVILIO.Common.DBC.Check.Require(extraInformation != null, "La información extra no puede ser nula");
            this.originPos = originPos;
            this.method = method;
            this.paid = paid;
            this.tip = tip;
            this.extraInformation = extraInformation;
            // CardTransaction.Null is stored as null and turned back into Null by the getter, so
            // callers never receive null.
            this.cardTransaction = cardTransaction == CardTransaction.Null ? null : cardTransaction;
        }

        public PosBase OriginPos
        {
            get { return originPos; }
        }

        public PaymentMethod Method
        {
            get { return method; }
        }

        public string ExtraInformation { get { return extraInformation; }}

        public Decimal Paid { get { return paid; } }

        public decimal Tip { get { return tip; } }

        public int MethodId { get { return method.Id; } }
        decimal IPayment.Amount { get { return paid; } }
        decimal IPayment.TipAmount { get { return tip; } }
        string IPayment.MethodName { get { return method.Name; } }
        bool IPayment.GiveChange { get { return method.GiveChange; } }
        bool IPayment.AllowOverPaid { get { return method.AllowOverPaid; } }
        bool IPayment.RegisterTip { get { return method.RegisterTip; } }
        bool IPayment.IsRefundVoucher { get { return method.IsRefundVoucher; } }
        public CardTransaction CardTransaction
        {
            get { return cardTransaction ?? CardTransaction.Null; }
        }
        
        /// <summary>
        /// originPos is not compared, so amounts that differ only in their POS are equal.
        /// </summary>
        protected bool Equals(CollectAmount other)
        {
            return Equals(method, other.method) && paid == other.paid && tip == other.tip && string.Equals(extraInformation, other.extraInformation) && Equals(cardTransaction, other.cardTransaction);
        }
        
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact runtime type match is required, so a subclass instance never equals a base
            // CollectAmount.
            if (obj.GetType() != GetType()) return false;
            return Equals((CollectAmount)obj);
        }
        
        /// <summary>
        /// Hashes the same fields that Equals compares, combined with multiplier 397. unchecked
        /// lets overflow wrap instead of throwing.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (method != null ? method.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ paid.GetHashCode();
                hashCode = (hashCode * 397) ^ tip.GetHashCode();
                hashCode = (hashCode * 397) ^ (extraInformation != null ? extraInformation.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (cardTransaction != null ? cardTransaction.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}

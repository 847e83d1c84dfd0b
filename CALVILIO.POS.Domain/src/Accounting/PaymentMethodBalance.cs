/*
 * Holds one payment method's figures for a till close: the starting amount, the amount expected at
 * the end, and the amount actually counted. Whether there is an incident, and how large the
 * discrepancy is, both come from the expected and actual end amounts. Equality is by value over
 * the method and all three amounts.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Accounting
{
    public class PaymentMethodBalance
    {
        /// <summary>
        /// Outside code cannot call this constructor, so it must go through the public one, which
        /// checks the method.
        /// </summary>
        private PaymentMethodBalance()
        {
        }

        public PaymentMethodBalance(PaymentMethod method, decimal initialAmount, decimal expectedEndAmount, decimal actualEndAmount)
        {
            // A non-null method is required because IsCash, Equals and GetHashCode all dereference
            // Method.
            Check.Require(method != null, "El método no puede ser nulo");
            Method = method;
            InitialAmount = initialAmount;
            ExpectedEndAmount = expectedEndAmount;
            ActualEndAmount = actualEndAmount;
        }

        public bool IsCash
        {
            get { return Method.IsCash; }
        }

        public PaymentMethod Method { get; private set; }
        public decimal InitialAmount { get; private set; }
        public decimal ExpectedEndAmount { get; private set; }
        /// <summary>
        /// The only public setter. Changing the counted amount changes HasIncident,
        /// DiscrepancyAmount and the hash code, so an instance already stored in a hashed set will
        /// no longer be found under its new hash.
        /// </summary>
        public decimal ActualEndAmount { get; set; }

        public bool HasIncident
        {
            // Exact decimal comparison: an expected 100.00 against a counted 100.01 is already an
            // incident.
            get { return ExpectedEndAmount != ActualEndAmount; }
        }

        public decimal DiscrepancyAmount
        {
            // Positive means a surplus and negative a shortage. For example, expected 150 and
            // counted 145 gives -5.
            get { return ActualEndAmount - ExpectedEndAmount; }
        }

        protected bool Equals(PaymentMethodBalance other)
        {
            // The argument must not be null; the object overload has already rejected null and
            // other types.
            return Method.Equals(other.Method) && InitialAmount == other.InitialAmount && ExpectedEndAmount == other.ExpectedEndAmount && ActualEndAmount == other.ActualEndAmount;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((PaymentMethodBalance)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = Method.GetHashCode();
                hashCode = (hashCode * 397) ^ InitialAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ ExpectedEndAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ ActualEndAmount.GetHashCode();
                return hashCode;
            }
        }
    }
}

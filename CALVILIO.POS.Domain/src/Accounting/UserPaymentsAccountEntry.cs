/*
 * A record of one payment by a user: payment method, cash flag, amount, tip and origin. It has
 * value equality over all six fields, and its properties can only be set through the constructors.
 */
using System;
using CALVILIO.POS.Common.Accounting;

namespace CALVILIO.POS.Domain.Accounting
{
    public class UserPaymentsAccountEntry
    {
        /// <summary>
        /// Leaves the strings null, the flag false, the amounts zero and PaymentOrigin at its
        /// default value.
        /// </summary>
        public UserPaymentsAccountEntry()
        {
        }

        public UserPaymentsAccountEntry(string userName, string paymentMethod, bool isCash, decimal amount, decimal tip, PaymentOrigin paymentOrigin)
        {
            UserName = userName;
            PaymentMethod = paymentMethod;
            Amount = amount;
            Tip = tip;
            PaymentOrigin = paymentOrigin;
            IsCash = isCash;
        }

        public string UserName { get; private set; }
        public string PaymentMethod { get; private set; }
        public bool IsCash { get; private set; }
        public decimal Amount { get; private set; }
        public decimal Tip { get; private set; }
        public PaymentOrigin PaymentOrigin { get; private set; }

        #region Equality

        /// <summary>
        /// All six fields must match. The strings compare ordinally, and two nulls count as equal.
        /// </summary>
        protected bool Equals(UserPaymentsAccountEntry other)
        {
            return string.Equals(UserName, other.UserName) && 
                string.Equals(PaymentMethod, other.PaymentMethod) && 
                IsCash.Equals(other.IsCash) &&
                Amount == other.Amount && 
                Tip == other.Tip && 
                PaymentOrigin == other.PaymentOrigin;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so subclass instances never equal a base instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((UserPaymentsAccountEntry) obj);
        }

        /// <summary>
        /// Uses the same six fields as Equals with the 397 multiply-XOR pattern. Null strings
        /// contribute 0, and unchecked lets overflow wrap.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked {
                var hashCode = (UserName != null ? UserName.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (PaymentMethod != null ? PaymentMethod.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ IsCash.GetHashCode();
                hashCode = (hashCode*397) ^ Amount.GetHashCode();
                hashCode = (hashCode*397) ^ Tip.GetHashCode();
                // The enum's underlying integer value goes into the hash.
                hashCode = (hashCode*397) ^ (int) PaymentOrigin;
                return hashCode;
            }
        }

        #endregion
    }
}

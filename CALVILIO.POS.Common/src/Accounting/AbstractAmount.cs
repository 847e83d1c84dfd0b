/*
 * Holds the money figures of an amount: surcharge, net, gross, tax and total, plus ten numbered
 * tax slots and a service charge, each held as a TaxAmount. AllTaxes gathers the ten numbered
 * slots in order, and NonZeroTaxes filters that sequence by gross. Equals and GetHashCode both
 * cover every one of these sixteen values, so two amounts with the same figures compare equal and
 * hash alike. All properties are virtual and settable, so a subclass can override any figure.
 */
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Common.Accounting
{
    public class AbstractAmount
    {
        public virtual decimal Surcharge { get; set; }
        public virtual decimal Net { get; set; }
        public virtual decimal Gross { get; set; }
        public virtual decimal Tax { get; set; }
        public virtual decimal Total { get; set; }

        public virtual TaxAmount Tax1 { get; set; }
        public virtual TaxAmount Tax2 { get; set; }
        public virtual TaxAmount Tax3 { get; set; }
        public virtual TaxAmount Tax4 { get; set; }
        public virtual TaxAmount Tax5 { get; set; }
        public virtual TaxAmount Tax6 { get; set; }
        public virtual TaxAmount Tax7 { get; set; }
        public virtual TaxAmount Tax8 { get; set; }
        public virtual TaxAmount Tax9 { get; set; }
        public virtual TaxAmount Tax10 { get; set; }

        public virtual TaxAmount ServiceCharge { get; set; }

        /// <summary>
        /// Builds a new array on every read by checking each slot's Gross. Every one of the ten
        /// slots must therefore be set before this is read. ServiceCharge is never part of the
        /// result.
        /// </summary>
        public IList<TaxAmount> NonZeroTaxes => AllTaxes.Where(tax => tax.Gross != decimal.Zero).ToArray();

        /// <summary>
        /// Returns a fresh array of the ten numbered slots, from Tax1 to Tax10, including any null
        /// slots. ServiceCharge is left out.
        /// </summary>
        public IEnumerable<TaxAmount> AllTaxes => new[] { Tax1, Tax2, Tax3, Tax4, Tax5, Tax6, Tax7, Tax8, Tax9, Tax10 };

        /// <summary>
        /// Decimals are compared by value. The TaxAmount slots go through static object.Equals,
        /// which treats two nulls as equal and otherwise defers to TaxAmount's own Equals.
        /// </summary>
        protected bool Equals(AbstractAmount other)
        {
            return Surcharge == other.Surcharge
                && Net == other.Net
                && Gross == other.Gross
                && Tax == other.Tax
                && Total == other.Total
                && Equals(Tax1, other.Tax1)
                && Equals(Tax2, other.Tax2)
                && Equals(Tax3, other.Tax3)
                && Equals(Tax4, other.Tax4)
                && Equals(Tax5, other.Tax5)
                && Equals(Tax6, other.Tax6)
                && Equals(Tax7, other.Tax7)
                && Equals(Tax8, other.Tax8)
                && Equals(Tax9, other.Tax9)
                && Equals(Tax10, other.Tax10)
                && Equals(ServiceCharge, other.ServiceCharge);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The runtime types must match exactly. A subclass instance therefore never equals a
            // plain AbstractAmount, even when every figure is the same.
            return obj.GetType() == GetType() && Equals((AbstractAmount)obj);
        }

        public override int GetHashCode()
        {
            // Overflow in the multiply-and-xor chain is allowed to wrap. A null slot contributes
            // 0. The fields hashed are the same ones Equals compares, so equal objects hash alike
            // as long as TaxAmount's hash agrees with its Equals.
            unchecked
            {
                var hashCode = Surcharge.GetHashCode();
                hashCode = (hashCode * 397) ^ Net.GetHashCode();
                hashCode = (hashCode * 397) ^ Gross.GetHashCode();
                hashCode = (hashCode * 397) ^ Tax.GetHashCode();
                hashCode = (hashCode * 397) ^ Total.GetHashCode();
                hashCode = (hashCode * 397) ^ (Tax1 != null ? Tax1.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Tax2 != null ? Tax2.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Tax3 != null ? Tax3.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Tax4 != null ? Tax4.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Tax5 != null ? Tax5.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Tax6 != null ? Tax6.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Tax7 != null ? Tax7.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Tax8 != null ? Tax8.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Tax9 != null ? Tax9.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Tax10 != null ? Tax10.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ServiceCharge != null ? ServiceCharge.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}

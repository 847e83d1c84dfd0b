/*
 * Holds the per-slot TaxDelta corrections as a set keyed by delta equality. Set replaces the whole
 * set, and Get turns the delta for one VAT id into a TaxAmount, or returns TaxAmount.Null when
 * that id has none.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Common.Accounting
{
    public class TaxAdjustment : IEnumerable<TaxDelta>
    {
        /// <summary>
        /// Within this class, the decimal places take part only in equality and hashing.
        /// </summary>
        private readonly int decimalPlaces;
        /// <summary>
        /// A HashSet, so adding two deltas that are equal in every field keeps only one.
        /// </summary>
        private readonly ISet<TaxDelta> deltas;

        protected TaxAdjustment() : this(2) { }

        public TaxAdjustment(int decimalPlaces)
        {
            this.decimalPlaces = decimalPlaces;
            deltas = new HashSet<TaxDelta>();
        }

        public void Set(IEnumerable<TaxDelta> newDeltas)
        {
            deltas.Clear();
            // Set must not leave two distinct deltas with the same VatId, or the SingleOrDefault
            // in GetDelta throws InvalidOperationException.
            newDeltas.Each(x => deltas.Add(x));
        }

        public virtual TaxAmount Get(int vatId)
        {
            TaxDelta delta = GetDelta(vatId);
            if (delta != null)
            {
                // Net here is the delta's derived Gross + Tax + Surcharge, so Tax on the result
                // equals the delta's Tax.
                return new TaxAmount(delta.VatRate, delta.SurchargeRate, delta.Gross, delta.Surcharge, delta.Net);
            }

            return TaxAmount.Null;
        }

        private TaxDelta GetDelta(int vatId)
        {
            return deltas.SingleOrDefault(x => x.VatId == vatId);
        }

        protected bool Equals(TaxAdjustment other)
        {
            return decimalPlaces == other.decimalPlaces && deltas.SetEquals(other.deltas);
        }

        public IEnumerator<TaxDelta> GetEnumerator() => deltas.GetEnumerator();

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Runtime types must match exactly, so a subclass instance never equals a base
            // instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((TaxAdjustment)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (decimalPlaces * 397) ^ (deltas != null ? deltas.GetHashCode() : 0);
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

/*
 * Holds five suggested tip rates, where zero means the slot is unused. From these it derives the
 * full list, the list of non-zero rates and an emptiness check. The shared Null instance is a
 * nested subclass whose rates always read zero and whose setters ignore writes. Equality is by
 * value over the five rates.
 */
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Domain.Accounting
{
    public class SuggestedTipsSettings
    {
        /// <summary>
        /// This shared instance is of the nested subclass, so writes to it through the rate setters
        /// have no effect.
        /// </summary>
        public static SuggestedTipsSettings Null = new NullSuggestedTipsSettings();

        public SuggestedTipsSettings()
        {
            TipRate1 = 0.0m;
            TipRate2 = 0.0m;
            TipRate3 = 0.0m;
            TipRate4 = 0.0m;
            TipRate5 = 0.0m;
        }

        public virtual decimal TipRate1 { get; set; }
        public virtual decimal TipRate2 { get; set; }
        public virtual decimal TipRate3 { get; set; }
        public virtual decimal TipRate4 { get; set; }
        public virtual decimal TipRate5 { get; set; }

        public IEnumerable<decimal> AllTipRates
        {
            // A new array is built on each read, in the order 1 to 5. Because the rate properties
            // are virtual, the Null subclass yields five zeros here.
            get { return new [] { TipRate1, TipRate2, TipRate3, TipRate4, TipRate5 }; }
        }

        public IEnumerable<decimal> NonZeroTipRates
        {
            // Keeps the slot order and drops zeros. For example, the rates 10, 0, 15, 0, 0 give
            // 10, 15.
            get { return AllTipRates.Where(x=>x != 0.0m); }
        }

        public bool IsEmpty
        {
            // True only when all five rates are zero, so a fresh instance and Null are both empty.
            get { return AllTipRates.All(x => x == 0.0m); }
        }

        protected bool Equals(SuggestedTipsSettings other)
        {
            return TipRate1 == other.TipRate1 && TipRate2 == other.TipRate2 && TipRate3 == other.TipRate3 && TipRate4 == other.TipRate4 && TipRate5 == other.TipRate5;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type. Null therefore never equals a plain instance, even
            // when that instance's rates are all zero.
            if (obj.GetType() != GetType()) return false;
            return Equals((SuggestedTipsSettings) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = TipRate1.GetHashCode();
                hashCode = (hashCode*397) ^ TipRate2.GetHashCode();
                hashCode = (hashCode*397) ^ TipRate3.GetHashCode();
                hashCode = (hashCode*397) ^ TipRate4.GetHashCode();
                hashCode = (hashCode*397) ^ TipRate5.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// A null-object subclass that overrides every rate, so that Null stays all-zero whatever
        /// is assigned to it.
        /// </summary>
        private class NullSuggestedTipsSettings : SuggestedTipsSettings
        {
            public override decimal TipRate1
            {
                get { return 0; }
                // The assigned value is discarded, so reading TipRate1 back still gives 0. The
                // other four rates behave the same way.
                set { }
            }

            public override decimal TipRate2
            {
                get { return 0 ; }
                set { }
            }

            public override decimal TipRate3
            {
                get { return 0; }
                set { }
            }

            public override decimal TipRate4
            {
                get { return 0; }
                set { }
            }

            public override decimal TipRate5
            {
                get { return 0; }
                set { }
            }
        }
    }
}

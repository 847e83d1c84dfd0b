/*
 * Sums a fixed set of AbstractAmount parts into one amount. Each figure is recomputed on every
 * read by summing that figure over the parts, and each of the ten tax slots is folded pairwise
 * with TaxAmount.Add. The constructor copies the parts into an array, so later changes to the
 * caller's sequence do not change the composite.
 */
using System.Linq;

namespace CALVILIO.POS.Domain.Accounting
{
    public class CompositeAmount : AbstractAmount
    {
        /// <summary>
        /// Holds the array built by the constructor and is never reassigned.
        /// </summary>
        private readonly System.Collections.Generic.IEnumerable<AbstractAmount> amounts;

        public CompositeAmount(System.Collections.Generic.IEnumerable<AbstractAmount> amounts)
        {
            this.amounts = amounts.ToArray();
        }

        public override decimal Surcharge
        {
            // Sum over an empty array gives 0, so a composite with no parts reports zero for this
            // and the other decimal figures.
            get { return amounts.Sum(x => x.Surcharge); }
        }

        public override decimal Net
        {
            get { return amounts.Sum(x => x.Net); }
        }

        public override decimal Gross
        {
            get { return amounts.Sum(x => x.Gross); }
        }

        public override decimal Tax
        {
            get { return amounts.Sum(x => x.Tax); }
        }

        public override decimal Total
        {
            // Total is the summed Net, not the sum of each part's Total.
            get { return Net; }
        }

        public override Common.Ordering.TaxAmount Tax1
        {
            // Aggregate without a seed throws InvalidOperationException when there are no parts,
            // so every tax slot needs at least one part; with parts A, B and C it returns
            // Add(Add(A.Tax1, B.Tax1), C.Tax1).
            get { return amounts.Select(x => x.Tax1).Aggregate(Common.Ordering.TaxAmount.Add); }
        }

        public override Common.Ordering.TaxAmount Tax2
        {
            get { return amounts.Select(x => x.Tax2).Aggregate(Common.Ordering.TaxAmount.Add); }
        }

        public override Common.Ordering.TaxAmount Tax3
        {
            get { return amounts.Select(x => x.Tax3).Aggregate(Common.Ordering.TaxAmount.Add); }
        }

        public override Common.Ordering.TaxAmount Tax4
        {
            get { return amounts.Select(x => x.Tax4).Aggregate(Common.Ordering.TaxAmount.Add); }
        }

        public override Common.Ordering.TaxAmount Tax5
        {
            get { return amounts.Select(x => x.Tax5).Aggregate(Common.Ordering.TaxAmount.Add); }
        }

        public override Common.Ordering.TaxAmount Tax6
        {
            get { return amounts.Select(x => x.Tax6).Aggregate(Common.Ordering.TaxAmount.Add); }
        }

        public override Common.Ordering.TaxAmount Tax7
        {
            get { return amounts.Select(x => x.Tax7).Aggregate(Common.Ordering.TaxAmount.Add); }
        }

        public override Common.Ordering.TaxAmount Tax8
        {
            get { return amounts.Select(x => x.Tax8).Aggregate(Common.Ordering.TaxAmount.Add); }
        }

        public override Common.Ordering.TaxAmount Tax9
        {
            get { return amounts.Select(x => x.Tax9).Aggregate(Common.Ordering.TaxAmount.Add); }
        }

        public override Common.Ordering.TaxAmount Tax10
        {
            get { return amounts.Select(x => x.Tax10).Aggregate(Common.Ordering.TaxAmount.Add); }
        }
    }
}

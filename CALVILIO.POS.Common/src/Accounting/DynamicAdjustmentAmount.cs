/*
 * Extends DynamicAmount with a set of TaxDelta corrections. The aggregate figures pass the deltas,
 * summed across all slots, into the table's calculation methods. Each slot's TaxAmount is the
 * table's figure for that id plus the delta stored under the same id. A table is requested from
 * the factory again on every read.
 */
using System;
using System.Linq;

namespace CALVILIO.POS.Common.Accounting
{
    public class DynamicAdjustmentAmount : DynamicAmount
    {
        private readonly TaxAdjustment adjustment;

        public DynamicAdjustmentAmount(Func<TaxTable> createTable, TaxAdjustment adjustment) : base(createTable)
        {
            this.adjustment = adjustment;
        }

        /// <summary>
        /// CompositeAmount uses this to choose its adjustment path; it is true as soon as the set
        /// holds any delta, even one whose amounts are all zero.
        /// </summary>
        public bool HasAdjustment => adjustment.Any();
        /// <summary>
        /// Total equals Gross here, whereas CompositeAmount reports Net as its Total.
        /// </summary>
        public override decimal Total => Gross;
        public override decimal Surcharge => CreateTable().GetSurchargeAmount(GetDeltaSurchargeAmount());
        public override decimal Net => CreateTable().GetNetAmount(GetDeltaGrossAmount(), GetDeltaTaxAmount(), GetDeltaSurchargeAmount(), decimal.Zero);
        public override decimal Tax => CreateTable().GetTaxAmount(GetDeltaTaxAmount());
        public override decimal Gross => CreateTable().GetGrossAmount(GetDeltaGrossAmount(), decimal.Zero, decimal.Zero, decimal.Zero);

        /// <summary>
        /// TaxAmount.Add throws a DomainException when the table slot and the delta differ in VAT
        /// or surcharge rate, unless either side compares equal to TaxAmount.Null.
        /// </summary>
        public override TaxAmount Tax1 => TaxAmount.Add(CreateTable().GetTaxAmountFor(1), adjustment.Get(1));
        public override TaxAmount Tax2 => TaxAmount.Add(CreateTable().GetTaxAmountFor(2), adjustment.Get(2));
        public override TaxAmount Tax3 => TaxAmount.Add(CreateTable().GetTaxAmountFor(3), adjustment.Get(3));
        public override TaxAmount Tax4 => TaxAmount.Add(CreateTable().GetTaxAmountFor(4), adjustment.Get(4));
        public override TaxAmount Tax5 => TaxAmount.Add(CreateTable().GetTaxAmountFor(5), adjustment.Get(5));
        public override TaxAmount Tax6 => TaxAmount.Add(CreateTable().GetTaxAmountFor(6), adjustment.Get(6));
        public override TaxAmount Tax7 => TaxAmount.Add(CreateTable().GetTaxAmountFor(7), adjustment.Get(7));
        public override TaxAmount Tax8 => TaxAmount.Add(CreateTable().GetTaxAmountFor(8), adjustment.Get(8));
        public override TaxAmount Tax9 => TaxAmount.Add(CreateTable().GetTaxAmountFor(9), adjustment.Get(9));
        public override TaxAmount Tax10 => TaxAmount.Add(CreateTable().GetTaxAmountFor(10), adjustment.Get(10));

        /// <summary>
        /// These sums span every delta whatever its VatId, because they feed the aggregate figures
        /// rather than a single slot.
        /// </summary>
        private decimal GetDeltaGrossAmount()
        {
            return adjustment.Sum(x => x.Gross);
        }

        private decimal GetDeltaTaxAmount()
        {
            return adjustment.Sum(x => x.Tax);
        }

        private decimal GetDeltaSurchargeAmount()
        {
            return adjustment.Sum(x => x.Surcharge);
        }
    }
}

/*
 * Exposes the figures of a TaxTable produced by a factory delegate. Each property read and each
 * equality or hash call invokes the factory again and reads from the table it returns, so values
 * follow any change in what the factory returns. The service charge is always zero, and equality
 * and hashing are delegated to the tables.
 */
using System;

namespace CALVILIO.POS.Common.Accounting
{
    public class DynamicAmount : AbstractAmount
    {
        private readonly Func<TaxTable> createTable;

        public DynamicAmount(Func<TaxTable> createTable)
        {
            this.createTable = createTable;
        }

        public TaxTable CreateTable() => createTable.Invoke();

        public override decimal Surcharge => CreateTable().GetSurchargeAmount(decimal.Zero);
        public override decimal Net => CreateTable().GetNetAmount(decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero);
        public override decimal Tax => CreateTable().GetTaxAmount(decimal.Zero);
        public override decimal Gross => CreateTable().GetGrossAmount(decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero);
        public override TaxAmount Tax1 => CreateTable().GetTaxAmountFor(1);
        public override TaxAmount Tax2 => CreateTable().GetTaxAmountFor(2);
        public override TaxAmount Tax3 => CreateTable().GetTaxAmountFor(3);
        public override TaxAmount Tax4 => CreateTable().GetTaxAmountFor(4);
        public override TaxAmount Tax5 => CreateTable().GetTaxAmountFor(5);
        public override TaxAmount Tax6 => CreateTable().GetTaxAmountFor(6);
        public override TaxAmount Tax7 => CreateTable().GetTaxAmountFor(7);
        public override TaxAmount Tax8 => CreateTable().GetTaxAmountFor(8);
        public override TaxAmount Tax9 => CreateTable().GetTaxAmountFor(9);
        public override TaxAmount Tax10 => CreateTable().GetTaxAmountFor(10);
        /// <summary>
        /// A new all-zero instance on each read; it compares equal to TaxAmount.Null.
        /// </summary>
        public override TaxAmount ServiceCharge => new TaxAmount(decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero);

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            // Any DynamicAmount subclass passes the is test, so a DynamicAdjustmentAmount equals a
            // plain DynamicAmount when their tables are equal, regardless of its deltas.
            return obj is DynamicAmount && Equals((DynamicAmount)obj);
        }

        private bool Equals(DynamicAmount ticketAmount)
        {
            TaxTable currentAmountsTable = CreateTable();
            TaxTable otherAmountsTable = ticketAmount.CreateTable();
            return currentAmountsTable.Equals(otherAmountsTable);
        }

        /// <summary>
        /// The hash follows the table produced at call time, so it changes if the factory starts
        /// returning a different table.
        /// </summary>
        public override int GetHashCode()
        {
            return CreateTable().GetHashCode();
        }
    }
}

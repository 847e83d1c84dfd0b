/*
 * Represents one VAT slot's figures: rates stored as fractions, plus gross, surcharge and net,
 * with tax always derived as net minus gross minus surcharge. Add merges two amounts that share
 * the same rates. The shared Null instance stands for an absent slot. Equality compares VAT rate,
 * gross and net only, so any amount with those three at zero counts as Null.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using System;

namespace CALVILIO.POS.Common.Accounting
{
    public class TaxAmount : IEquatable<TaxAmount>
    {
        public TaxAmount()
        {
        }

        public TaxAmount(decimal vatRate, decimal surchargeRate, decimal gross, decimal surcharge, decimal net)
        {
            VatRate = vatRate;
            Gross = gross;
            Net = net;
            SurchargeRate = surchargeRate;
            Surcharge = surcharge;
        }

        /// <summary>
        /// Callers test for this instance with Equals rather than by reference, so zeroed amounts
        /// built elsewhere match it too.
        /// </summary>
        public static readonly TaxAmount Null = new NullTaxAmount();

        public decimal VatRate { get; set; }

        /// <summary>
        /// VatRate is a fraction: setting VatPercentage to 21 stores 0.21.
        /// </summary>
        public decimal VatPercentage
        {
            get { return VatRate * 100; }
            set { VatRate = value / 100; }
        }
        
        public decimal SurchargePercentage
        {
            get { return SurchargeRate * 100; }
            set { SurchargeRate = value / 100; }
        }

        public decimal Gross { get; set; }

        /// <summary>
        /// Assignments are discarded; with net 121.00, gross 100.00 and surcharge 0 the value is
        /// always 21.00.
        /// </summary>
        public decimal Tax
        {
            get { return Net - Gross - Surcharge; }
            internal set { }
        }

        public decimal Net { get; set; }
        public decimal Surcharge { get; set; }
        public decimal SurchargeRate { get; set; }

        /// <summary>
        /// When one side equals Null, the other instance itself is returned, not a new one.
        /// Example: 100.00/121.00 plus 50.00/60.50, both at rate 0.21, gives gross 150.00 and net
        /// 181.50.
        /// </summary>
        public static TaxAmount Add(TaxAmount amount1, TaxAmount amount2)
        {
            Check.Require(amount1 != null, "El primer importe no puede ser nulo");
            Check.Require(amount2 != null, "El segundo importe no puede ser nulo");

            if (Equals(amount1, Null)) return amount2;
            if (Equals(amount2, Null)) return amount1;

            // Rates must match exactly, otherwise a DomainException is thrown.
            if (amount1.VatRate != amount2.VatRate)
            {
                throw new DomainException(Localize.Text(Msg.MSG_CANNOT_SUM_TAX_WITH_DIFFERENT_TAX_RATE));
            }
            if (amount1.SurchargeRate != amount2.SurchargeRate)
            {
                throw new DomainException(Localize.Text(Msg.MSG_CANNOT_SUM_TAX_WITH_DIFFERENT_SURCHARGE_RATE));
            }
           
            return new TaxAmount(amount1.VatRate, amount1.SurchargeRate, amount1.Gross + amount2.Gross, amount1.Surcharge + amount2.Surcharge, amount1.Net + amount2.Net);
        }

        /// <summary>
        /// SurchargeRate and Surcharge are not compared, and the hash below uses the same three
        /// fields.
        /// </summary>
        public bool Equals(TaxAmount taxAmount)
        {
            if (taxAmount == null)
            {
                return false;
            }

            if (VatRate != taxAmount.VatRate)
            {
                return false;
            }

            if (Gross != taxAmount.Gross)
            {
                return false;
            }

            if (Net != taxAmount.Net)
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            // obj is typed as object here, so == is a reference check.
            if (this == obj) return true;
            return Equals(obj as TaxAmount);
        }

        public override int GetHashCode()
        {
            int result = VatRate.GetHashCode();

            result = 29 * result + Gross.GetHashCode();
            result = 29 * result + Net.GetHashCode();

            return result;
        }

        public override string ToString()
        {
            return string.Format("VatRate: {0}, SurchargeRate: {1}, Gross: {2}, Tax: {3}, Surcharge: {4}, Net: {5}", VatRate, SurchargeRate, Gross, Tax, Surcharge, Net);
        }

        private class NullTaxAmount : TaxAmount
        {
            public NullTaxAmount()
                : base(decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero)
            {
            }
        }
    }
}

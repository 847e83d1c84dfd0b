/*
 * Holds the discounted total for one VAT slot and turns it into a TaxAmount. The caller's flag
 * decides whether the total is read as a VAT-inclusive net or a VAT-exclusive gross. When applied,
 * the surcharge is computed on the rounded gross. Equality and hashing cover the id, the VAT rate
 * and both totals.
 */
using CALVILIO.POS.Common.Ordering;
using System;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Common.Accounting
{
    public class TaxRow
    {
        private readonly int decimalPlaces;

        public TaxRow(int vatId, int decimalPlaces)
        {
            this.decimalPlaces = decimalPlaces;
            VatId = vatId;
        }

        public int VatId { get; set; }
        public decimal VatRate { get; set; }
        public decimal SurchargeRate { get; set; }
        public decimal OriginalTotalAmount { get; set; }
        public decimal TotalAmountWithDiscountsApplied { get; set; }

        /// <summary>
        /// Gross and net are each rounded once from the unrounded total, so neither is derived from
        /// the other after rounding. Example: a VAT-inclusive total of 121.00 at 0.21 with a 0.052
        /// surcharge gives gross 100.00, surcharge 5.20 and net 126.20.
        /// </summary>
        public TaxAmount GetTaxAmount(bool totalAmountIncludesVat, bool applySurcharge)
        {
            decimal gross = Math.Round(GetGrossAmount(totalAmountIncludesVat), decimalPlaces);
            decimal net = Math.Round(GetNetAmount(totalAmountIncludesVat), decimalPlaces);
            decimal surcharge = applySurcharge ? Math.Mult(new[] { gross, SurchargeRate }, decimalPlaces) : decimal.Zero;

            return new TaxAmount(VatRate, SurchargeRate, gross, surcharge, net + surcharge);
        }

        private decimal GetGrossAmount(bool totalAmountIncludesVat)
        {
            // A VAT-exclusive total is already the gross.
            if (!totalAmountIncludesVat) return TotalAmountWithDiscountsApplied;
            // Divides before any rounding; a total of 10.00 at 0.21 gives 8.2644…, which the
            // caller rounds to 8.26 at two places.
            return TotalAmountWithDiscountsApplied / (decimal.One + VatRate);
        }

        private decimal GetNetAmount(bool totalAmountIncludesVat)
        {
            // With VAT excluded, a total of 100.00 at 0.21 becomes 121.00.
            if (!totalAmountIncludesVat) return TotalAmountWithDiscountsApplied * (decimal.One + VatRate);
            return TotalAmountWithDiscountsApplied;
        }

        /// <summary>
        /// OriginalTotalAmount takes part in equality even though GetTaxAmount never reads it;
        /// SurchargeRate is left out of both equality and the hash.
        /// </summary>
        public bool Equals(TaxRow obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;

            return obj.VatId == VatId
                   && obj.VatRate == VatRate
                   && obj.OriginalTotalAmount == OriginalTotalAmount
                   && obj.TotalAmountWithDiscountsApplied == TotalAmountWithDiscountsApplied;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;

            // The type must be exactly TaxRow, so subclass instances never match through this
            // override.
            if (obj.GetType() != typeof(TaxRow)) return false;

            return Equals((TaxRow)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var result = VatId;
                result = (result * 397) ^ VatRate.GetHashCode();
                result = (result * 397) ^ OriginalTotalAmount.GetHashCode();
                result = (result * 397) ^ TotalAmountWithDiscountsApplied.GetHashCode();

                return result;
            }
        }
    }
}

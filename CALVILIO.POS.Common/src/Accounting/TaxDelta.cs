/*
 * Describes a correction for one VAT slot, identified by an id from 1 to 10, with its rates and
 * its gross, tax and surcharge changes. Net is derived from the three amounts. Value equality over
 * all six stored fields lets TaxAdjustment keep deltas in a hash set.
 */
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Common.Accounting
{
    public class TaxDelta
    {
        protected TaxDelta()
        {
        }

        public TaxDelta(int vatId, decimal vatRate, decimal surchargeRate, decimal gross, decimal tax, decimal surcharge)
        {
            // Ids outside 1 to 10 fail the precondition, matching the ten tax slots that
            // TaxAdjustment.Get is asked for.
            Check.Require(vatId > 0 && vatId <= 10, "Sólo se pueden acumular deltas de impuestos existentes en Ágora");
            VatId = vatId;
            VatRate = vatRate;
            SurchargeRate = surchargeRate;
            Gross = gross;
            Surcharge = surcharge;
            Tax = tax;
        }
        
        public int VatId { get; set; }
        public decimal VatRate { get; set; }
        public decimal SurchargeRate { get; set; }
        public decimal Gross { get; set; }
        public decimal Tax { get; set; }
        public decimal Surcharge { get; set; }
        /// <summary>
        /// Net is not stored, so it always matches its parts; with gross 10.00, tax 2.10 and
        /// surcharge 0 it is 12.10.
        /// </summary>
        public decimal Net => Gross + Tax + Surcharge;
        
        protected bool Equals(TaxDelta other)
        {
            return VatId == other.VatId && VatRate == other.VatRate && SurchargeRate == other.SurchargeRate && Gross == other.Gross && Tax == other.Tax && Surcharge == other.Surcharge;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((TaxDelta)obj);
        }

        /// <summary>
        /// The setters are public, but changing a field after the delta is stored in a hash set
        /// alters this hash, and the set may then fail to find it.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = VatId;
                hashCode = (hashCode * 397) ^ VatRate.GetHashCode();
                hashCode = (hashCode * 397) ^ SurchargeRate.GetHashCode();
                hashCode = (hashCode * 397) ^ Gross.GetHashCode();
                hashCode = (hashCode * 397) ^ Tax.GetHashCode();
                hashCode = (hashCode * 397) ^ Surcharge.GetHashCode();
                return hashCode;
            }
        }
    }
}

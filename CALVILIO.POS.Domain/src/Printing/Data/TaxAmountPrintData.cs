/*
 * Wraps one tax amount for printing together with the letter code that marks its VAT rate on the
 * ticket, passing rates and amounts through from the wrapped TaxAmount. The Surcharge and
 * SurchargeRate setters assign to that wrapped TaxAmount. Equality and hashing combine the wrapped
 * amount with the VAT code.
 */
using System;
using System.Globalization;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Accounting;

namespace CALVILIO.POS.Domain.Printing.Data
{
	public class TaxAmountPrintData
	{
		readonly TaxAmount taxAmount;
		readonly string vatCode;

		public static string GetVatCode(int vatId)
		{
			// Only ids 1 to 10 are accepted. Each id maps to the letter at position id minus one,
			// so id 1 gives A and id 3 gives C, and within that range the modulo never wraps.
			Check.Require(vatId >= 1 && vatId <= 10, "El ID de IVA debe estar entre 1 y 10.");
			const string VatCodes = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			return VatCodes[(vatId - 1) % VatCodes.Length].ToString(CultureInfo.InvariantCulture);
		}

		public TaxAmountPrintData(TaxAmount taxAmount, string vatCode)
        {
            this.taxAmount = taxAmount;
            this.vatCode = vatCode;
        }

        public decimal VatRate { get { return taxAmount.VatRate; } }
        public decimal VatPercentage { get { return taxAmount.VatPercentage; } }
        public decimal SurchargePercentage { get { return taxAmount.SurchargePercentage; } }
        public decimal Gross { get { return taxAmount.Gross; } }
        public decimal Tax { get { return taxAmount.Tax; } }
        public decimal Net { get { return taxAmount.Net; } }
        public decimal Surcharge
        {
            get { return taxAmount.Surcharge; }
            set { taxAmount.Surcharge = value; }
        }

        public decimal SurchargeRate
        {
            get { return taxAmount.SurchargeRate; }
            set { taxAmount.SurchargeRate = value; }
        }

        public string VatCode { get { return vatCode; } }

        protected bool Equals(TaxAmountPrintData other)
        {
            // Uses TaxAmount's own equality for the wrapped amount, so two instances match only
            // when that amount and the VAT code are both equal.
            return Equals(taxAmount, other.taxAmount) && string.Equals(vatCode, other.vatCode);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((TaxAmountPrintData)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplies the first hash by 397 and XORs in the second inside unchecked, so
                // overflow wraps instead of throwing; a null part counts as zero.
                return ((taxAmount != null ? taxAmount.GetHashCode() : 0) * 397) ^ (vatCode != null ? vatCode.GetHashCode() : 0);
            }
        }
	}
}

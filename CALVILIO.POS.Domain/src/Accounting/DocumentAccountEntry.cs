/*
 * Immutable row of totals for one document type: base, tax, surcharge, total and count, all
 * compared by value. DocumentName reads the enum's description on each access, while equality and
 * hashing use the enum value itself.
 */
using CALVILIO.POS.Common.Documents;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Domain.Accounting
{
    public class DocumentAccountEntry
    {
        private readonly DocumentType documentType;
        private readonly decimal baseAmount;
        private readonly decimal taxAmount;
        private readonly decimal surchargeAmount;
        private readonly decimal totalAmount;
        private readonly int quantity;

        /// <summary>
        /// Leaves every field at its default, which is the enum's zero value with all amounts and
        /// the quantity at zero.
        /// </summary>
        public DocumentAccountEntry()
        {}

        public DocumentAccountEntry(DocumentType documentType, decimal baseAmount, decimal taxAmount, decimal surchargeAmount, decimal totalAmount, int quantity)
        {
            this.surchargeAmount = surchargeAmount;
            this.documentType = documentType;
            this.baseAmount = baseAmount;
            this.taxAmount = taxAmount;
            this.totalAmount = totalAmount;
            this.quantity = quantity;
        }

        public string DocumentName => documentType.GetDescription();

        public decimal BaseAmount => baseAmount;

        public decimal SurchargeAmount => surchargeAmount;

        public decimal TaxAmount => taxAmount;

        public decimal TotalAmount => totalAmount;

        public int Quantity => quantity;

        /// <summary>
        /// Compares all six fields, so two entries that differ only in surcharge, say 0 against
        /// 1.20, are not equal.
        /// </summary>
        protected bool Equals(DocumentAccountEntry other)
        {
            return documentType == other.documentType && baseAmount == other.baseAmount && taxAmount == other.taxAmount &&
                   surchargeAmount == other.surchargeAmount && totalAmount == other.totalAmount &&
                   quantity == other.quantity;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((DocumentAccountEntry) obj);
        }

        public override int GetHashCode()
        {
            // Folds each field into the hash with the 397 multiplier, taking the document type as
            // its integer value.
            return (((((((int) documentType * 397) ^ baseAmount.GetHashCode()) * 397) ^ taxAmount.GetHashCode()) * 397 ^
                    surchargeAmount.GetHashCode()) * 397 ^ totalAmount.GetHashCode()) * 397 ^ quantity;
        }
    }
}

/*
 * Records how much was collected, including tips, and how many payments were made with one payment
 * method. Two entries are equal when all four properties match.
 */
namespace CALVILIO.POS.Domain.Accounting
{
    public class CollectedPaymentEntry
    {
        public CollectedPaymentEntry(string paymentMethod, decimal amount, decimal tip, int count)
        {
            PaymentMethod = paymentMethod;
            Amount = amount;
            Tip = tip;
            Count = count;
        }

        public string PaymentMethod { get; set; }
        public decimal Amount { get; set; }
        public decimal Tip { get; set; }
        public int Count { get; set; }

        protected bool Equals(CollectedPaymentEntry other)
        {
            return string.Equals(PaymentMethod, other.PaymentMethod)
                && Amount == other.Amount
                && Tip == other.Tip
                && Count == other.Count;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so an instance of a subclass never equals an
            // instance of this class.
            if (obj.GetType() != GetType()) return false;
            return Equals((CollectedPaymentEntry) obj);
        }

        public override int GetHashCode()
        {
            // Folds the four property hashes together with the 397 multiplier. A null
            // PaymentMethod contributes 0, just as string.Equals treats two null values as equal.
            return ((((PaymentMethod != null ? PaymentMethod.GetHashCode() : 0) * 397) 
                ^ Amount.GetHashCode()) * 397 
                ^ Tip.GetHashCode()) * 397 
                ^ Count;
        }
    }
}

/*
 * A row of tips for one payment method: base operation count and amount, tip operation count and
 * amount, and a total. It has value equality over all six fields. Every property can be set, and
 * each setter writes the backing field that Equals and GetHashCode read.
 */
namespace CALVILIO.POS.Domain.Accounting
{
    public class TipsByPaymentMethodEntry
    {
        string description;
        int baseOperations;
        decimal baseAmounts;
        int tipsOperations;
        decimal tipsAmounts;
        decimal totalAmount;

        /// <summary>
        /// Starts with an empty description and all counts and amounts at zero.
        /// </summary>
        public TipsByPaymentMethodEntry()
        {
            description = "";
            baseAmounts = 0;
            baseOperations = 0;
            tipsOperations = 0;
            tipsAmounts = 0;
            totalAmount = 0;
        }

        /// <summary>
        /// TotalAmount is stored as given. Nothing here makes it equal BaseAmounts plus
        /// TipsAmounts.
        /// </summary>
        public TipsByPaymentMethodEntry(string description, int baseOperations, decimal baseAmounts, int tipsOperations, decimal tipsAmounts, decimal totalAmount)
        {
            this.description = description;
            this.baseOperations = baseOperations;
            this.baseAmounts = baseAmounts;
            this.tipsOperations = tipsOperations;
            this.tipsAmounts = tipsAmounts;
            this.totalAmount = totalAmount;
        }

        public string Description { get { return description; } set { this.description = value; } }
        public int BaseOperations { get { return baseOperations; } set { baseOperations = value; } }
        public decimal BaseAmounts { get { return baseAmounts; } set { this.baseAmounts = value; } }
        public int TipsOperations { get { return tipsOperations; } set { this.tipsOperations = value; } }
        public decimal TipsAmounts { get { return tipsAmounts; } set { this.tipsAmounts = value; } }
        public decimal TotalAmount { get { return totalAmount;} set { this.totalAmount = value; } }


        #region Equality

        /// <summary>
        /// Compares the backing fields directly. Decimals compare by value, and a null description
        /// equals only another null.
        /// </summary>
        protected bool Equals(TipsByPaymentMethodEntry other)
        {
            return string.Equals(description, other.description) && baseOperations == other.baseOperations && baseAmounts == other.baseAmounts && tipsOperations == other.tipsOperations && tipsAmounts == other.tipsAmounts && totalAmount == other.totalAmount;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact runtime type match is required, so a subclass instance is never equal to a
            // base one.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((TipsByPaymentMethodEntry) obj);
        }

        /// <summary>
        /// Combines all six fields with the 397 multiply-XOR pattern. unchecked lets overflow wrap.
        /// A setter call changes the hash, because every field feeds it.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked {
                var hashCode = (description != null ? description.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ baseOperations;
                hashCode = (hashCode*397) ^ baseAmounts.GetHashCode();
                hashCode = (hashCode*397) ^ tipsOperations;
                hashCode = (hashCode*397) ^ tipsAmounts.GetHashCode();
                hashCode = (hashCode*397) ^ totalAmount.GetHashCode();
                return hashCode;
            }
        }

        #endregion

    }
}

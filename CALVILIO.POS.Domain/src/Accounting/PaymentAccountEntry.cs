/*
 * A payment line holding a description, an amount, a cash flag and a quantity. Its equality and
 * hash code use only the cash flag, the description and the amount, so two entries that differ
 * only in quantity count as the same value.
 */
namespace CALVILIO.POS.Domain.Accounting
{
    public class PaymentAccountEntry
    {
        #region Attributes 

        private bool isCash;
        private string description;
        private decimal amount;
        private int quantity;

        #endregion

        #region Constructors
        /// <summary>
        /// Starts as a non-cash entry with an empty description and zero amount and quantity, so
        /// Equals and GetHashCode never meet a null description unless one is assigned later.
        /// </summary>
        public PaymentAccountEntry()
        {
            this.isCash = false;
            this.description = "";
            this.amount = 0;
            this.quantity = 0;
        }

        public PaymentAccountEntry(string description, decimal amount, bool isCash,int quantity)
        {
            this.description = description;
            this.amount = amount;
            this.isCash = isCash;
            this.quantity = quantity;

        }
        #endregion


        #region Properties
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public bool IsCash
        {
            get { return isCash; }
            set { isCash = value; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Quantity is not compared. For example, ("Visa", 10.00, card, 2) equals ("Visa", 10.00,
        /// card, 5). The argument must not be null; the object overload filters null out first.
        /// </summary>
        private bool Equals(PaymentAccountEntry other)
        {
            return isCash.Equals(other.isCash) && string.Equals(description, other.description) && amount == other.amount;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a base instance with the same fields.
            if (obj.GetType() != GetType()) return false;
            return Equals((PaymentAccountEntry)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = isCash.GetHashCode();
                // A null description adds 0 to the hash, matching string.Equals, which treats two
                // nulls as equal.
                hashCode = (hashCode * 397) ^ (description != null ? description.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ amount.GetHashCode();
                return hashCode;
            }
        }

        #endregion


    }
}

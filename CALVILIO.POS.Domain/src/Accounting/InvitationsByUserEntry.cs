/*
 * Records one user's invitation operations, quantity and total, with value equality and a hash
 * built from all four properties.
 */
namespace CALVILIO.POS.Domain.Accounting
{
    public class InvitationsByUserEntry
    {
        /// <summary>
        /// Starts with an empty user name rather than null, so User is never null on a default
        /// entry.
        /// </summary>
        public InvitationsByUserEntry()
        {
            User = "" ;
            Operations = 0;
            Quantity = 0;
            Total = 0;

        }
        /// <summary>
        /// quantity arrives as an int and is stored in the decimal Quantity property.
        /// </summary>
        public InvitationsByUserEntry(string user, int operations, int quantity, decimal total)
        {
            User = user;
            Operations = operations;
            Quantity = quantity;
            Total = total;
        }
        public string User { get; private set; }
        public int Operations { get; private set; }
        public decimal Quantity { get; private set; }
        public decimal Total { get; private set; }

        protected bool Equals(InvitationsByUserEntry other)
        {
            return string.Equals(User, other.User) && Operations == other.Operations 
                && Quantity == other.Quantity && Total == other.Total;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so instances of a subclass never match.
            if (obj.GetType() != GetType()) return false;
            return Equals((InvitationsByUserEntry) obj);
        }

        public override int GetHashCode()
        {
            // Combines the User, Operations, Quantity and Total hashes with the 397 multiplier; a
            // null User, possible only when passed to the constructor, contributes 0.
            return ((((User != null ? User.GetHashCode() : 0) * 397) ^ Operations) * 397 ^ Quantity.GetHashCode()) * 397 ^ Total.GetHashCode();
        }
    }
}

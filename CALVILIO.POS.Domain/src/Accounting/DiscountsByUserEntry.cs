/*
 * Records one user's discount operations and their total, with values set only through the
 * constructor and compared by value.
 */
using System;

namespace CALVILIO.POS.Domain.Accounting
{
    public class DiscountsByUserEntry
    {
        /// <summary>
        /// Leaves User null and both numbers at zero.
        /// </summary>
        public DiscountsByUserEntry()
        {}

        public DiscountsByUserEntry(string user, int operations, decimal total)
        {
            User = user;
            Operations = operations;
            Total = total;
        }

        public string User { get; private set; }
        public int Operations { get; private set; }
        public decimal Total { get; private set; }

        protected bool Equals(DiscountsByUserEntry other)
        {
            // string.Equals lets two null users match, and GetHashCode maps a null user to 0, so
            // equal instances hash alike.
            return string.Equals(User, other.User) && Operations == other.Operations && Total == other.Total;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((DiscountsByUserEntry) obj);
        }

        public override int GetHashCode()
        {
            return (((User != null ? User.GetHashCode() : 0) * 397) ^ Operations) * 397 ^ Total.GetHashCode();
        }
    }
}

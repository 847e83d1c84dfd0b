/*
 * Holds one accounting line made of a description, an amount and a count. All three fields are
 * settable, and equality and hashing are by value over all three. The display string shows only
 * the description and the amount as currency.
 */
using System;

namespace CALVILIO.POS.Domain.Accounting
{
    public class AccountEntry : IEquatable<AccountEntry>
    {
        private string description;
        private decimal amount;
        private int count;

        /// <summary>
        /// Starts with an empty description and zero amount and count, so equality and hashing work
        /// without null checks on the description.
        /// </summary>
        public AccountEntry()
        {
            description = "";
            amount = 0;
            count = 0;
        }

        /// <summary>
        /// Count is not set here and stays at its default of 0.
        /// </summary>
        public AccountEntry(string description, decimal amount)
        {   
            this.description = description;
            this.amount = amount;
        
        }

        public AccountEntry(string description, int count, decimal amount)
        {
            this.description = description;
            this.amount = amount;
            this.count = count;
        }


        public string Description
        {
            get { return description; }
            set { description = value; }
            
        }
        public int Count
        {
            get { return count; }
            set { count = value; }

        }
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        /// <summary>
        /// Matches only when description (ordinal string comparison), amount and count are all
        /// equal. A null argument is never equal.
        /// </summary>
        public bool Equals(AccountEntry other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return string.Equals(description, other.description) && amount == other.amount && count == other.count;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, so a derived instance never equals a base one
            // even when every field matches.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((AccountEntry) obj);
        }

        /// <summary>
        /// Mixes the same three fields Equals compares, multiplying by 397 between steps. A null
        /// description contributes 0, and unchecked lets the multiplication wrap instead of
        /// throwing on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (description != null ? description.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ amount.GetHashCode();
                hashCode = (hashCode*397) ^ count;
                return hashCode;
            }
        }

        public override string ToString()
        {
            // Count is left out of the text. The C format uses the current culture's currency
            // symbol and decimals.
            return string.Format("{0}: {1:C}", description, amount);
        }
    }
}

/*
 * Immutable name-and-amount pair compared by value. The parameterless constructor leaves the name
 * null and the amount zero, and both Equals and GetHashCode handle that state.
 */
using System;

namespace CALVILIO.POS.Domain.Zapper
{
    public class ZapperVoucher
    {
        private readonly string name;
        private readonly decimal amount;

        public ZapperVoucher()
        {
        }

        public ZapperVoucher(string name, decimal amount)
        {
            CALVILIO.Common.DBC.Check.Require(name != null, "name != null");
            this.amount = amount;
            this.name = name;
        }

        public string Name { get { return name; } }
        public decimal Amount { get { return amount; } }

        protected bool Equals(ZapperVoucher other)
        {
            return string.Equals(name, other.name) && amount == other.amount;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the same runtime type, so an instance of a subclass only equals an instance
            // of that same subclass.
            if (obj.GetType() != GetType()) return false;
            return Equals((ZapperVoucher)obj);
        }

        public override int GetHashCode()
        {
            // Decimals that compare equal, such as 1.0 and 1.00, hash alike, which matches the ==
            // test in Equals.
            return ((name != null ? name.GetHashCode() : 0) * 397) ^ amount.GetHashCode();
        }
    }
}

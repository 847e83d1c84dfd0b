/*
 * Sales totals for one sale center: the number of operations and the total amount. The setters are
 * private, so values can be set only through the constructors. Equality is by value over the name,
 * the count and the total.
 */
namespace CALVILIO.POS.Domain.Accounting
{
    public class SalesBySaleCenterEntry
    {
        #region Constructors

        /// <summary>
        /// Leaves the name null and both numbers at zero; Equals and GetHashCode handle the null
        /// name.
        /// </summary>
        public SalesBySaleCenterEntry()
        {
        }


        public SalesBySaleCenterEntry(string saleCenterName, int operations, decimal total)
        {
            SaleCenterName = saleCenterName;
            Operations = operations;
            Total = total;
        }

        #endregion

        #region Properties

        public string SaleCenterName { get; private set; }
        public int Operations { get; private set; }
        public decimal Total { get; private set; }

        #endregion

        #region Methods

        protected bool Equals(SalesBySaleCenterEntry other)
        {
            return string.Equals(SaleCenterName, other.SaleCenterName) && Operations == other.Operations &&
                   Total == other.Total;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // There is no operator overload here, so this is a reference check that short-circuits
            // comparing an instance with itself.
            if (this == obj)
            {
                return true;
            }

            // Requires the exact same runtime type, so a derived instance never equals a base one.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((SalesBySaleCenterEntry) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = (SaleCenterName != null ? SaleCenterName.GetHashCode() : 0);
                // The operation count is an int and goes into the hash directly, without calling
                // GetHashCode.
                result = (result*397) ^ Operations;
                result = (result*397) ^ Total.GetHashCode();

                return result;
            }
        }

        #endregion
    }
}

/*
 * A returns row for one sale format, holding the sold, returned and total quantities. Equality and
 * the hash code are by value over all four fields.
 */
using System;

namespace CALVILIO.POS.Domain.Accounting
{
    public class ProductReturnsEntry
    {
        #region Attributes

        private string saleFormatName;
        private decimal soldQuantity;
        private decimal returnedQuantity;
        private decimal totalQuantity;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the name null and every quantity at zero. The null name is allowed, since Equals
        /// and GetHashCode both handle it.
        /// </summary>
        public ProductReturnsEntry()
        {
        }

        /// <summary>
        /// The total is stored exactly as passed in; it is not computed from the sold and returned
        /// quantities.
        /// </summary>
        public ProductReturnsEntry(string saleFormatName, decimal soldQuantity, decimal returnedQuantity, decimal totalQuantity)
        {
            this.saleFormatName = saleFormatName;
            this.soldQuantity = soldQuantity;
            this.returnedQuantity = returnedQuantity;
            this.totalQuantity = totalQuantity;
        }

        #endregion

        #region Properties

        public string SaleFormatName
        {
            get { return saleFormatName; }
            set { saleFormatName = value; }
        }

        public decimal SoldQuantity
        {
            get { return soldQuantity; }
            set { soldQuantity = value; }
        }

        public decimal ReturnedQuantity
        {
            get { return returnedQuantity; }
            set { returnedQuantity = value; }
        }

        public decimal TotalQuantity
        {
            get { return totalQuantity; }
            set { totalQuantity = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Public, and there is no null check, so a direct call with null dereferences other and
        /// throws. The object overload filters null out before calling here.
        /// </summary>
        public bool Equals(ProductReturnsEntry other)
        {
            return string.Equals(saleFormatName, other.saleFormatName) && soldQuantity == other.soldQuantity && returnedQuantity == other.returnedQuantity && totalQuantity == other.totalQuantity;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a derived instance never equals a base one
            // with the same values.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((ProductReturnsEntry) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null name adds 0 to the hash. Each of the four fields is then folded in with
                // the factor 397, in the same order that Equals compares them.
                int hashCode = (saleFormatName != null ? saleFormatName.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ soldQuantity.GetHashCode();
                hashCode = (hashCode*397) ^ returnedQuantity.GetHashCode();
                hashCode = (hashCode*397) ^ totalQuantity.GetHashCode();
                return hashCode;
            }
        }

        #endregion
    }
}

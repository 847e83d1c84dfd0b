/*
 * A sales row for one sale format within one product family, holding the quantity sold and the net
 * amount. Equality is by value over all four fields, and the hash code combines the same fields.
 */
namespace CALVILIO.POS.Domain.Accounting
{
    public class ProductSalesEntry
    {
        #region Attributes

        private string formatName;
        private string familyName;
        private decimal quantity;
        private decimal netAmount;

        #endregion

        #region Constructors

        public ProductSalesEntry()
        {
        }

        public ProductSalesEntry(string formatName, string familyName, decimal quantity, decimal netAmount)
        {
            this.formatName = formatName;
            this.familyName = familyName;
            this.quantity = quantity;
            this.netAmount = netAmount;
        }

        #endregion

        #region Properties

        public string FormatName
        {
            get { return formatName; }
            set { formatName = value; }
        }

        public string FamilyName
        {
            get { return familyName; }
            set { familyName = value; }
        }

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public decimal NetAmount
        {
            get { return netAmount; }
            set { netAmount = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// There is no operator == in this class, so the check on the next line is a reference
        /// comparison. The name comparisons that follow use the static object.Equals, which is
        /// null-safe and treats two null names as equal.
        /// </summary>
        public bool Equals(ProductSalesEntry obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            // The quantities and amounts are compared exactly as decimals, so 2 and 2.0 compare
            // equal, as decimal equality defines.
            return (Equals(obj.formatName, formatName) && Equals(obj.familyName, familyName) && obj.quantity == quantity &&
                    obj.netAmount == netAmount);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            // Compares with the fixed type rather than GetType(), so an instance of any derived
            // class never equals anything through this overload.
            if (obj.GetType() != typeof (ProductSalesEntry))
            {
                return false;
            }

            return Equals((ProductSalesEntry) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null name adds 0 to the hash, which keeps it consistent with the null-safe
                // name comparison in Equals.
                int result = (formatName != null ? formatName.GetHashCode() : 0);
                result = (result*397) ^ (familyName != null ? familyName.GetHashCode() : 0);
                result = (result*397) ^ (quantity.GetHashCode());
                result = (result*397) ^ (netAmount.GetHashCode());

                return result;
            }
        }

        #endregion
    }
}

/*
 * Holds one user's sales totals: a name, counts of cancellations, refunds and sales, and a net
 * amount, as a mutable object with value-based equality. Equality and hashing use the name,
 * cancellation count, sales count and net amount but not the refund count, so two entries that
 * differ only in refunds compare equal and hash alike.
 */
namespace CALVILIO.POS.Domain.Accounting
{
    public class UserSalesEntry
    {

		#region Atributos

        private string name;
        private int cancellationCount;
        private int refundCount;
        private int salesCount;
        private decimal netAmount;

        #endregion
        
        #region Constructores

        public UserSalesEntry()
        {
        }

        /// <summary>
        /// Takes refundCount last, after netAmount, which differs from the field order, so
        /// positional callers must follow this order.
        /// </summary>
        public UserSalesEntry(string name, int cancellationCount, int salesCount, decimal netAmount, int refundCount)
        {
            this.name = name;
			this.cancellationCount = cancellationCount;
			this.salesCount = salesCount;
			this.netAmount = netAmount;
            this.refundCount = refundCount;
        }

        #endregion

        #region Propiedades

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public int CancellationCount
        {
            get
            {
                return cancellationCount;
            }
            set
            {
                cancellationCount = value;
            }
        }

        public int RefundCount
        {
            get
            {
                return refundCount;
            }
            set
            {
                refundCount = value;
            }
        }
        public int SalesCount
        {
            get
            {
                return salesCount;
            }
            set
            {
                salesCount = value;
            }
        }
        public decimal NetAmount
        {
            get
            {
                return netAmount;
            }
            set
            {
                netAmount = value;
            }
        }
        #endregion

        #region Miembros de Object

        /// <summary>
        /// Null gives false and the same instance gives true. Otherwise the name goes through the
        /// static object.Equals, so two null names match, and the numeric fields are compared with
        /// ==, so 1.0m equals 1.00m.
        /// </summary>
        public bool Equals(UserSalesEntry obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return Equals(obj.name, name) && obj.cancellationCount == cancellationCount && obj.salesCount == salesCount && obj.netAmount == netAmount;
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

            // The exact type check means an instance of a derived class never equals a
            // UserSalesEntry through this overload.
            if (obj.GetType() != typeof(UserSalesEntry))
            {
                return false;
            }

            return Equals((UserSalesEntry) obj);
        }

        public override int GetHashCode()
        {
            // Folds the same four fields Equals compares, multiplying by 397 and XOR-ing at each
            // step; a null name contributes 0.
            return ((((name != null ? name.GetHashCode() : 0)*397) ^ cancellationCount)*397 ^ salesCount)*397 ^ netAmount.GetHashCode();
        }

        #endregion
    }
}

/*
 * A per sale center row of table companion figures: count, average count and average net amount.
 * It uses value equality over all four fields. Its properties can only be set through the
 * constructors.
 */
namespace CALVILIO.POS.Domain.Accounting
{
    public class TableCompanionSummaryEntry
    {
        /// <summary>
        /// The default row has an empty center name and zeros, so equality and hashing never meet a
        /// null name on this path.
        /// </summary>
        public TableCompanionSummaryEntry()
        {
            SaleCenter = "";
            TableCompanionCount = 0;
            AvgTableCompanionCount = 0;
            AvgTableCompanionNetAmount = 0;
        }

        /// <summary>
        /// The arguments come in the order count, average count, average net amount. The assignment
        /// order inside the constructor has no effect.
        /// </summary>
        public TableCompanionSummaryEntry(string saleCenter, int tableCompanionCount, decimal avgTableCompanionCount, decimal avgTableCompanionNetAmount)
        {
            SaleCenter = saleCenter;
            AvgTableCompanionNetAmount = avgTableCompanionNetAmount;
            AvgTableCompanionCount = avgTableCompanionCount;
            TableCompanionCount = tableCompanionCount;
        }

        public string SaleCenter { get; private set; }
        public int TableCompanionCount { get; private set; }
        public decimal AvgTableCompanionCount { get; private set; }
        public decimal AvgTableCompanionNetAmount { get; private set; }

        #region Equality
        /// <summary>
        /// Decimals compare by value, so 2.0 and 2.00 count as equal. Names compare ordinally with
        /// string.Equals.
        /// </summary>
        protected bool Equals(TableCompanionSummaryEntry other)
        {
            return string.Equals(SaleCenter, other.SaleCenter) && TableCompanionCount == other.TableCompanionCount && AvgTableCompanionNetAmount == other.AvgTableCompanionNetAmount && AvgTableCompanionCount == other.AvgTableCompanionCount;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so an instance of a subclass never equals a base
            // instance.
            if (obj.GetType() != GetType()) return false;

            return Equals((TableCompanionSummaryEntry)obj);
        }

        /// <summary>
        /// Multiply-and-XOR with 397 over the same four fields that Equals uses. unchecked lets the
        /// multiplication wrap on overflow instead of throwing, and a null center name contributes
        /// 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (SaleCenter != null ? SaleCenter.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ TableCompanionCount;
                hashCode = (hashCode * 397) ^ AvgTableCompanionNetAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ AvgTableCompanionCount.GetHashCode();
                return hashCode;
            }
        }
        #endregion

    }
}

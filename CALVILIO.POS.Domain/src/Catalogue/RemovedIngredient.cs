/*
 * Identifies an ingredient left out of a recipe by product id, sale format id and sale format
 * name. ProductBase uses only the product id to skip the ingredient when costing. Equality and
 * hashing cover all three values.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Extensions;

namespace CALVILIO.POS.Domain.Catalogue
{
    public class RemovedIngredient
    {
        /// <summary>
        /// Leaves the ids at zero and the name null, bypassing the checks of the other constructor.
        /// </summary>
        public RemovedIngredient()
        {
        }

        public RemovedIngredient(int productId, int saleFormatId, string saleFormatName)
        {
            // Both ids must be non-zero and the name must be neither null nor empty.
            Check.Require(productId != 0, "productId != 0");
            Check.Require(saleFormatId != 0, "saleFormatId != 0");
            Check.Require(!string.IsNullOrEmpty(saleFormatName), "saleFormatName != null");

            ProductId = productId;
            SaleFormatId = saleFormatId;
            SaleFormatName = saleFormatName;
        }

        public int ProductId { get; private set; }

        public int SaleFormatId { get; private set; }

        public string SaleFormatName { get; private set; }

        /// <summary>
        /// Goes through the checking constructor, so it succeeds only for instances whose three
        /// values pass those checks.
        /// </summary>
        public RemovedIngredient Clone()
        {
            return new RemovedIngredient(ProductId, SaleFormatId, SaleFormatName);
        }

        /// <summary>
        /// Compares all three values. Callers must pass a non-null instance, which Equals(object)
        /// ensures.
        /// </summary>
        protected bool Equals(RemovedIngredient other)
        {
            return ProductId == other.ProductId &&
                SaleFormatId == other.SaleFormatId && SaleFormatName == other.SaleFormatName;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The exact runtime types must match, so instances of different classes are never
            // equal.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return Equals((RemovedIngredient)obj);
        }

        /// <summary>
        /// Combines the three values by multiplying by 397 and XOR-ing. The unchecked block lets
        /// overflow wrap instead of throwing, and a null name contributes 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = ProductId;
                hashCode = (hashCode * 397) ^ SaleFormatId;
                hashCode = (hashCode * 397) ^ (SaleFormatName != null ? SaleFormatName.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}

/*
 * A single recipe ingredient: a product with its quantity in sale units and a shrink rate.
 * Equality and hashing use only the product, which is what lets Recipe keep one line per product.
 */
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Catalogue
{
    public class RecipeItem
    {
        private readonly Product product;
        private readonly decimal quantityInSaleUnits;
        private readonly decimal shrinkRate;
        
        /// <summary>
        /// Leaves all fields at their defaults and skips the constructor checks.
        /// </summary>
        protected RecipeItem()
        {
        }

        /// <summary>
        /// A shrink rate of zero is allowed, and the quantity must be strictly positive.
        /// </summary>
        public RecipeItem(Product product, decimal quantityInSaleUnits, decimal shrinkRate)
        {
            Check.Require(product != null, "El producto no puede ser nulo");
            Check.Require(quantityInSaleUnits > 0, "QuantityInSaleUnits debe ser > 0");
            Check.Require(shrinkRate >= 0, "shrinkRate debe ser >= 0");

            this.product = product;
            this.shrinkRate = shrinkRate;
            this.quantityInSaleUnits = quantityInSaleUnits;
        }

        public Product Product
        {
            get { return product; }
        }

        public decimal QuantityInSaleUnits
        {
            get { return quantityInSaleUnits; }
        }

        public decimal ShrinkRate
        {
            get { return shrinkRate; }
        }

        /// <summary>
        /// The shrink rate is added on top of the quantity: 2 units with a rate of 0.1 give 2 + 0.2
        /// = 2.2.
        /// </summary>
        public decimal TotalQuantityInSaleUnits
        {
            get { return QuantityInSaleUnits + QuantityInSaleUnits * ShrinkRate; }
        }

        /// <summary>
        /// Two lines for the same product are equal whatever their quantity or shrink rate.
        /// </summary>
        public bool Equals(RecipeItem other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return Equals(other.product, product);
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
            // The exact type must match, so an instance of a subclass never equals a RecipeItem.
            if (obj.GetType() != typeof(RecipeItem))
            {
                return false;
            }
            return Equals((RecipeItem)obj);
        }

        public override int GetHashCode()
        {
            return product.GetHashCode();
        }

    }
}

/*
 * Captures just a product's id and name for use in movements, with value equality over both
 * fields.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class MovementProduct
    {
        readonly int id;
        readonly string name;

        internal MovementProduct() { }

        /// <summary>
        /// Unlike the other overloads, this one takes raw values and does not check them.
        /// </summary>
        public static MovementProduct From(int productId, string productName)
        {
            return new MovementProduct(productId, productName);
        }

        /// <summary>
        /// These overloads reject a null product and copy its id and name.
        /// </summary>
        public static MovementProduct From(ProducedOrConsumedProduct product)
        {
            Check.Require(product != null, "El producto no debe ser null");
            return new MovementProduct(product.Id, product.Name);
        }

        public static MovementProduct From(PurchasedProduct product)
        {
            Check.Require(product != null, "El producto no debe ser null");
            return new MovementProduct(product.Id, product.Name);
        }

        public static MovementProduct From(StockedProduct product)
        {
            Check.Require(product != null, "El producto no debe ser null");
            return new MovementProduct(product.Id, product.Name);
        }

        internal MovementProduct(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public virtual int Id { get { return id; } }

        public virtual string Name { get { return name; } }

        /// <summary>
        /// Two products are equal only if both the id and the name match. The same id with a
        /// renamed product is not equal.
        /// </summary>
        public bool Equals(MovementProduct obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.id == id && Equals(obj.name, name);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact type, so instances of derived classes are never equal to it.
            if (obj.GetType() != typeof (MovementProduct)) return false;
            return Equals((MovementProduct) obj);
        }

        /// <summary>
        /// Multiplies by 397 and XORs with the name's hash. The unchecked block lets the product
        /// wrap around instead of throwing in a checked build.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return (id*397) ^ (name != null ? name.GetHashCode() : 0);
            }
        }
    }
}

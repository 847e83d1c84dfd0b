/*
 * Holds one counted quantity of a stocked product in that product's own unit, and converts it to
 * sale units.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class InventoryCountLine : Entity<InventoryCountLine>
    {
        StockedProduct product;
        decimal quantity;

        /// <summary>
        /// The product must not be null and the quantity must not be negative.
        /// </summary>
        public InventoryCountLine(StockedProduct product, decimal quantity)
        {
            Check.Require(product != null, "El producto no puede ser nulo");
            Check.Require(quantity >= 0, "La cantidad no puede ser nevativa");
            this.product = product;
            this.quantity = quantity;
        }

        /// <summary>
        /// Leaves the product null, so ActualStockInSaleUnit can't be read until a product is set.
        /// </summary>
        public InventoryCountLine() { }

        public StockedProduct Product
        {
            get { return product; }
            internal set
            {
                Check.Require(value != null, "El valor no puede ser nulo");
                product = value;
            }
        }

        /// <summary>
        /// Multiplies the quantity by the unit's factor to the base unit. For example, 3 units with
        /// a factor of 12 give 36.
        /// </summary>
        public decimal ActualStockInSaleUnit
        {
            get { return this.Quantity * this.product.Unit.UnitToBaseFactor; }
        }

        public decimal Quantity { get { return quantity; } }

        public override string ToString() { return string.Format("Línea de Conteo/{0}", Id); }
    }
}

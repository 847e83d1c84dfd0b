/*
 * Compares the stock expected from movements with the counted stock for one product, size and
 * color, and prices the gap at the product's cost.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class InventoryLine : Entity<InventoryLine>
    {
        StockedProduct product;
        decimal expectedStockInSaleUnit;
        decimal actualStockInSaleUnit;

        internal InventoryLine() { }

        /// <summary>
        /// Unlike the internal setters, the constructor performs no checks, so negative or null
        /// values pass through.
        /// </summary>
        public InventoryLine(StockedProduct product, decimal expectedStockInSaleUnit, decimal actualStockInSaleUnit)
        {
            this.product = product;
            this.expectedStockInSaleUnit = expectedStockInSaleUnit;
            this.actualStockInSaleUnit = actualStockInSaleUnit;
        }

        public StockedProduct Product
        {
            get { return product; }
            internal set
            {
                Check.Require(value != null, "El valor no puede ser nulo");
                product = value;
            }
        }

        public decimal ExpectedStockInSaleUnit
        {
            get { return expectedStockInSaleUnit; }
            internal set { expectedStockInSaleUnit = value; }
        }

        public decimal ActualStockInSaleUnit
        {
            get { return actualStockInSaleUnit; }
            internal set
            {
                Check.Require(value >= 0, "no puede tener un stock negativo");
                actualStockInSaleUnit = value;
            }
        }

        /// <summary>
        /// Values the counted stock at the product's cost price.
        /// </summary>
        public decimal ActualCostPrice { get { return this.actualStockInSaleUnit * Product.CostPrice; } }

        public decimal ExpectedCostPrice { get { return this.expectedStockInSaleUnit * Product.CostPrice; } }

        /// <summary>
        /// Positive means a surplus and negative means a shortage. For example, expected 10 and
        /// actual 7 give -3.
        /// </summary>
        public decimal DifferenceInSaleUnit { get { return this.actualStockInSaleUnit - this.expectedStockInSaleUnit; } }

        /// <summary>
        /// Continuing that example, a cost of 2.5 gives -7.5. Inventory.TotalCostPrice sums these
        /// values.
        /// </summary>
        public decimal TotalCostPrice { get { return Product.CostPrice * DifferenceInSaleUnit; } }

        public override string ToString() { return string.Format("Línea de Inventario/{0}", Id); }
    }
}

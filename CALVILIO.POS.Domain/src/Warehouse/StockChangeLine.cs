/*
 * One line of a stock change, made of a stocked product, a non-zero signed quantity and an
 * optional lot. The line's cost is derived from the product's cost price, the quantity and the
 * unit factor. UpdateCostPrice swaps in a product value carrying a freshly looked-up cost price
 * for a given warehouse.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Warehouse
{
	public class StockChangeLine : Entity<StockChangeLine>
	{
		private StockedProduct product;
		private decimal quantity;
		private PurchasedLot lot;

		private StockChangeLine()
		{
			// Only for persistence
		}
		
		public StockChangeLine(StockedProduct product, decimal quantity, PurchasedLot lot)
		{
			Check.Require(product != null, "El producto no puede ser nulo.");
			Check.Require(quantity != 0m, "La cantidad no puede ser 0.");
			
			this.product = product;
			this.quantity = quantity;
			this.lot = lot;
		}

		public StockedProduct Product
		{
			get { return product;}
			internal set
			{
				Check.Require(value != null, "El valor no puede ser nulo");
				product = value;
			}
		}

		public decimal TotalCostPrice {
			// Multiplies cost price, quantity and the unit-to-base factor: a cost of 2, a quantity
			// of 3 and a factor of 0.5 give 3. The sign follows the quantity.
			get { return Product.CostPrice * Quantity * Product.Unit.UnitToBaseFactor; }
		}

		public decimal Quantity
		{
			get { return quantity; }
			set
			{
				// Zero is rejected here as in the constructor, so a line always represents some
				// change.
				Check.Require(value != 0m, "Debe haber alguna variación");
				quantity = value;
			}
		}

		public PurchasedLot Lot
		{
			get { return lot ?? PurchasedLot.Null; }
			// PurchasedLot.Null is stored as null and read back as PurchasedLot.Null, so callers
			// never see a null lot.
			set { lot = Equals(value, PurchasedLot.Null) ? null : value; }
		}

		public override string ToString()
		{
			return $"Línea de Variación de Stock/{Id}";
		}

		public void UpdateCostPrice(int warehouseId, ICostPriceProvider costPriceProvider)
		{
			// Replaces the product with what WithNewCostPrice returns, using the precomputed cost
			// for this product at the given warehouse.
			product = product.WithNewCostPrice(
				costPriceProvider.GetPrecomputedCostPriceByProductId(
					warehouseId,
					product.Id));
		}
	}
}

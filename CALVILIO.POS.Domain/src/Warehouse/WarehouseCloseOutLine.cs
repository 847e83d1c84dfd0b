/*
 * Immutable close-out line that records a product, an optional size and color, its unit cost price
 * and its quantity in sale units.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Warehouse
{
	public class WarehouseCloseOutLine : Entity<WarehouseCloseOutLine>
	{
		private readonly int productId;
		private readonly int? sizeId;
		private readonly int? colorId;
		private readonly decimal costPrice;
		private readonly decimal quantityInSaleUnit;

		/// <summary>
		/// Leaves size and color null and both amounts zero; only the public constructor validates.
		/// </summary>
		protected WarehouseCloseOutLine()
		{
			productId = 0;
			costPrice = default(decimal);
			quantityInSaleUnit = default(decimal);
		}

		public WarehouseCloseOutLine(int productId, int? sizeId, int? colorId, decimal costPrice, decimal quantityInSaleUnit)
		{
			Check.Require(productId > 0, "El ID del producto debe ser mayor que 0.");
			// Zero is rejected but negative quantities pass, and the cost price is not checked at
			// all.
			Check.Require(quantityInSaleUnit != 0, "La cantidad en unidad de venta no puede ser 0");

			this.productId = productId;
			this.costPrice = costPrice;
			this.quantityInSaleUnit = quantityInSaleUnit;
			this.sizeId = sizeId;
			this.colorId = colorId;
		}

		public int ProductId
		{
			get { return productId; }
		}

		public int? SizeId
		{
			get { return sizeId; }
		}

		public int? ColorId
		{
			get { return colorId; }
		}

		public decimal CostPrice
		{
			get { return costPrice; }
		}

		public decimal QuantityInSaleUnit
		{
			get { return quantityInSaleUnit; }
		}

		public decimal TotalCostPrice
		{
			get
			{
				// E.g. quantity 3 at cost 2.50 gives 7.50; a negative quantity gives a negative
				// total.
				return quantityInSaleUnit * costPrice;
			}
		}

		public override string ToString()
		{
			const string formatString = "Cierre Producto Almacén/{0}: ProductId: {1}, CostPrice: {2}, QuantityInSaleUnit: {3}";

			return string.Format(formatString, Id, ProductId, CostPrice, QuantityInSaleUnit);
		}
	}
}

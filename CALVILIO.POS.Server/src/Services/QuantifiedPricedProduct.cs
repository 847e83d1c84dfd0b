/*
 * Pairs a priced product with a decimal quantity, so fractional amounts fit; both are fixed after
 * construction.
 */
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Services
{
	public class QuantifiedPricedProduct
	{
		public QuantifiedPricedProduct(PricedProduct product, decimal quantity)
		{
			Product = product;
			Quantity = quantity;
		}

		public PricedProduct Product { get; private set; }
		public decimal Quantity { get; private set; }
	}
}

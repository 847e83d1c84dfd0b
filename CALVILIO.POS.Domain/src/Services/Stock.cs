/*
 * Holds stock quantities for each size and color pair of a product and sums them on request.
 */
using System.Linq;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Services
{
	public class Stock
	{
		private readonly (int sizeId, int colorId, decimal unitsInStock)[] stocks;
		private readonly bool hasSizeAndColor;

		/// <summary>
		/// Each entry must have both ids zero or both non-zero. Any non-zero size marks the product
		/// as sold by size and color.
		/// </summary>
		public Stock((int sizeId, int colorId, decimal unitsInStock)[] stocks)
		{
			Check.Ensure(stocks.All(x => (x.sizeId == 0) == (x.colorId == 0)), "SizeId y ColorId deben tener valores o ser ambos 0");

			this.stocks = stocks;

			hasSizeAndColor = stocks.Any(x => x.sizeId != 0);
		}

		public decimal Get(int sizeId = 0, int colorId = 0)
		{
			Check.Ensure(sizeId == 0 == (colorId == 0), "SizeId y ColorId deben tener valores o ser ambos 0");
			// Skipped for an empty array; otherwise size and color must be passed exactly when the
			// product uses them.
			Check.Ensure(stocks.Length == 0 || hasSizeAndColor == (sizeId != 0), "Si el producto es vendible por talla y color deber pasar la talla y el color");

			// Matching entries are summed, e.g. (1,2,3) and (1,2,4) give 7 for Get(1,2); no match
			// gives 0.
			return stocks.Where(x => x.sizeId == sizeId && x.colorId == colorId).Sum(x => x.unitsInStock);
		}
	}
}

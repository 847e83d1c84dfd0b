/*
 * Searches lots across warehouses by optional product and lot-number pattern.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Lots
{
	public class SearchLotsHandler : AutoCommitMessageHandler<SearchLotsRequest>
	{
		private readonly ICurrentStockProvider stockProvider;

		public SearchLotsHandler(ICurrentStockProvider stockProvider)
		{
			this.stockProvider = stockProvider;
		}

		protected override AbstractMessage Process(SearchLotsRequest request)
		{
			// A product id of zero, or a null or empty pattern, becomes Maybe.Empty instead of a
			// value. The warehouse argument is always Maybe.Empty here.
			var productId = request.ProductId == 0 ? Maybe<int>.Empty : (Maybe<int>)request.ProductId;
			var numberPattern = string.IsNullOrEmpty(request.NumberPattern) ?
				Maybe<string>.Empty :
				(Maybe<string>)request.NumberPattern;

			return new SearchLotsResponse
				{
					Lots = stockProvider.GetLots(productId, Maybe<int>.Empty, numberPattern, request.ExactMatch)
						.ToArray()
				};
		}
	}
}

/*
 * Searches lots in the warehouse named by the request, with optional product and lot-number
 * filters.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Lots
{
	public class SearchLotsWithStockInWarehouseHandler : AutoCommitMessageHandler<SearchLotsWithStockInWarehouseRequest>
	{
		private readonly ICurrentStockProvider stockProvider;

		public SearchLotsWithStockInWarehouseHandler(ICurrentStockProvider stockProvider)
		{
			this.stockProvider = stockProvider;
		}

		protected override AbstractMessage Process(SearchLotsWithStockInWarehouseRequest request)
		{
			// A zero product id or an empty pattern is sent as Maybe.Empty. The warehouse id is
			// always sent as given.
			var productId = request.ProductId == 0 ? Maybe<int>.Empty : (Maybe<int>)request.ProductId;
			var numberPattern = string.IsNullOrEmpty(request.NumberPattern) ?
				Maybe<string>.Empty :
				(Maybe<string>)request.NumberPattern;

			return new SearchLotsWithStockInWarehouseResponse
				{
					Lots = stockProvider.GetLots(productId, request.WarehouseId, numberPattern, request.ExactMatch).ToArray()
				};
		}
	}
}

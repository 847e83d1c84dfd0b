/*
 * Reports the current stock of one product in one warehouse by asking the stock service with a
 * single product id and returning what it yields.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class GetCurrentStockByProductHandler : AutoCommitMessageHandler<GetCurrentStockByProductRequest>
    {
        private readonly IStockService stockService;

        public GetCurrentStockByProductHandler(IStockService stockService)
        {
            this.stockService = stockService;
        }

        #region AutoCommitMessageHandler Members

        protected override AbstractMessage Process(GetCurrentStockByProductRequest request)
        {
            var response = new GetCurrentStockByProductResponse();
            // The id is wrapped in a one-element array because the service takes a collection. The
            // result is materialized so the response holds an array instead of a lazy sequence.
            response.CurrentStock = stockService.GetCurrentStock(request.WarehouseId, new[] { request.ProductId }).ToArray();
            return response;
        }

        #endregion
    }
}

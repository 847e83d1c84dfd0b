/*
 * Searches lots for the warehouse that serves the sender's point of sale. If the POS itself has no
 * warehouse, the current sale center's warehouse is used instead. The product and number filters
 * behave as in the other lot searches.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Lots
{
    public class SearchLotsWithStockInCurrentPosHandler : AutoCommitMessageHandler<SearchLotsWithStockInCurrentPosRequest>
    {
        private readonly ICurrentStockProvider stockProvider;
        private readonly IPosRepository posRepository;
        private readonly ISaleCenterRepository saleCenterRepository;

        public SearchLotsWithStockInCurrentPosHandler(
            ICurrentStockProvider stockProvider,
            IPosRepository posRepository,
            ISaleCenterRepository saleCenterRepository)
        {
            this.stockProvider = stockProvider;
            this.posRepository = posRepository;
            this.saleCenterRepository = saleCenterRepository;
        }

        protected override AbstractMessage Process(SearchLotsWithStockInCurrentPosRequest request)
        {
            // Sender.PosId must have a value, because .Value throws on a missing one.
            var warehouse = posRepository.FindById(request.Sender.PosId!.Value).Warehouse;
            // Warehouse.Null marks a POS with no warehouse of its own, and the sale center's
            // warehouse is used in that case. Its Id is passed on without a further Null check.
            if (Equals(warehouse, CALVILIO.POS.Domain.Warehouse.Warehouse.Null))
            {
                warehouse = saleCenterRepository.FindById(request.CurrentSaleCenterId).Warehouse;
            }

            // Zero means no product filter, and a null or empty pattern means no number filter.
            var productId = request.ProductId == 0 ? Maybe<int>.Empty : (Maybe<int>)request.ProductId;
            var numberPattern = string.IsNullOrEmpty(request.NumberPattern) ?
                Maybe<string>.Empty :
                (Maybe<string>)request.NumberPattern;

            return new SearchLotsWithStockInCurrentPosResponse
                {
                    Lots = stockProvider.GetLots(productId, warehouse.Id, numberPattern, request.ExactMatch).ToArray()
                };
        }
    }
}

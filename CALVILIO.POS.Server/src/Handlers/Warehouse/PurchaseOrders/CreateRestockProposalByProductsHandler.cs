/*
 * Returns the stock service's restock proposals for one supplier and warehouse, limited to the
 * requested product ids, as an array.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class CreateRestockProposalByProductsHandler : AbstractMessageHandler<CreateRestockProposalByProductsRequest>
    {
        private readonly IStockService stockService;

        public CreateRestockProposalByProductsHandler(IStockService stockService)
        {
            this.stockService = stockService;
        }

        public override AbstractMessage Handle(CreateRestockProposalByProductsRequest message)
        {
            // ToArray forces the stock service's sequence to be evaluated here, so the response
            // carries concrete proposals and not a deferred query.
            return new CreateRestockProposalByProductsResponse {Proposals = stockService.CreateRestockProposalByProducts(message.SupplierId, message.WarehouseId,message.ProductIds).ToArray()};
        }
    }
}

/*
 * Returns restock proposals for a whole warehouse, filtered by families and categories and by the
 * includeAllProducts flag, counting from a start date.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class CreateRestockProposalsByWarehouseHandler : AbstractMessageHandler<CreateRestockProposalsByWarehouseRequest>
    {
        private readonly IStockService stockService;

        public CreateRestockProposalsByWarehouseHandler(IStockService stockService)
        {
            this.stockService = stockService;
        }

        public override AbstractMessage Handle(CreateRestockProposalsByWarehouseRequest message)
        {
            // FromDate.Date drops the time of day, so the stock service always receives midnight
            // of the requested day.
            return new CreateRestockProposalsByWarehouseResponse {Proposals = stockService.CreateRestockProposalByWarehouse(message.WarehouseId, message.FamilyIds, message.CategoryIds, message.IncludeAllProducts, message.FromDate.Date).ToArray()};
        }
    }
}

/*
 * Reports whether a stock change is deleted by checking whether its id still appears among the
 * stock changes the warehouse document service returns for the sending user.
 */
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges
{
    public class IsStockChangeDeletedHandler : AutoCommitMessageHandler<IsStockChangeDeletedRequest>
    {
        private readonly IWarehouseDocumentService service;

        public IsStockChangeDeletedHandler(IWarehouseDocumentService service)
        {
            this.service = service;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(IsStockChangeDeletedRequest request)
        {
            var stockChange = service.FindStockChanges(request.Sender.UserId.Value, null)
                .Where(x => x.Id == request.StockChangeId).ToArray();

            // Absence alone counts as deleted, so an id that was never in this user's list also
            // comes back as deleted.
            return new IsStockChangeDeletedResponse
            {
                IsDeleted = stockChange.Length == 0
            };
        }
    }
}

/*
 * Returns all loss stock changes for the sending user by asking the warehouse document service for
 * that user's stock changes restricted to the Loss type.
 */
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges
{
    public class GetAllLossHandler : AutoCommitMessageHandler<GetAllLossRequest>
    {
        private readonly IWarehouseDocumentService service;

        public GetAllLossHandler(IWarehouseDocumentService service)
        {
            this.service = service;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(GetAllLossRequest request)
        {
            // The type filter array holds only Loss, so other stock change types are left out.
            return new GetAllLossReponse()
            {
                All = service.FindStockChanges(request.Sender.UserId.Value, new[] { StockChangeType.Loss })
            };
        }
    }
}

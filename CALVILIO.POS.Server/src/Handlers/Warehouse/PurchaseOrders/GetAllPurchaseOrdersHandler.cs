/*
 * Lists the purchase orders visible to the requesting user. The request can exclude delivered
 * orders and cap how many are returned.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.SystemManagement.Messages;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class GetAllPurchaseOrdersHandler : AutoCommitMessageHandler<GetAllPurchaseOrdersRequest>
    {

        private readonly IWarehouseDocumentService service;

        public GetAllPurchaseOrdersHandler(IWarehouseDocumentService service )
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetAllPurchaseOrdersRequest request)
        {

            // UserId.Value throws if the sender carries no user id. Both flags are passed through
            // unchanged.
            return new GetAllPurchaseOrdersResponse
            {
                All = service.FindPurchaseOrders(request.Sender.UserId.Value, request.IgnoreDeliveredOrders, request.MaxOrders)
            };
        }
    }
}

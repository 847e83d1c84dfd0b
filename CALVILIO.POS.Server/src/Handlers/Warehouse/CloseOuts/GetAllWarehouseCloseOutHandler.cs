/*
 * Returns the warehouse close-outs that the warehouse document service finds for the sending
 * user's id, wrapped in a response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.CloseOuts
{
    public class GetAllWarehouseCloseOutHandler : AutoCommitMessageHandler<GetAllWarehouseCloseOutRequest>
    {
        readonly IWarehouseDocumentService documentService;

        public GetAllWarehouseCloseOutHandler(IWarehouseDocumentService documentService)
        {
            this.documentService = documentService;
        }

        protected override AbstractMessage Process(GetAllWarehouseCloseOutRequest request)
        {
            // UserId is nullable, and reading Value throws when the sender carries no user id, so
            // only requests with a user id succeed.
            var all = documentService.FindWarehousesCloseOuts(request.Sender.UserId.Value);

            return new GetAllWarehouseCloseOutResponse
                       {
                           All = all
                       };
        }
    }
}

/*
 * Returns the productions the document service finds for the sender's user id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Productions
{
    public class GetAllProductionsHandler : AutoCommitMessageHandler<GetAllProductionsRequest>
    {
        private readonly IWarehouseDocumentService documentService;

        public GetAllProductionsHandler(IWarehouseDocumentService documentService)
        {
            this.documentService = documentService;
        }

        protected override AbstractMessage Process(GetAllProductionsRequest request)
        {
            // The sender's user id is the only value passed to the service. No field of the
            // request itself narrows the result.
            return new GetAllproductionsResponse()
            {
                All = documentService.FindProductions(request.Sender.UserId.Value)
            };
        }
    }
}

/*
 * Lists the incoming delivery notes for the sender by passing the user id, the drafts-only flag
 * and the maximum count straight to FindIncomingDeliveryNotes, and wraps the result in the
 * response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    public class GetAllIncomingDeliveryNotesHandler : AutoCommitMessageHandler<GetAllIncomingDeliveryNotesRequest>
    {
        private readonly IWarehouseDocumentService service;

        public GetAllIncomingDeliveryNotesHandler(IWarehouseDocumentService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetAllIncomingDeliveryNotesRequest request)
        {
            // UserId.Value throws if the sender has no user id, so this request needs an
            // identified sender.
            return new GetAllIncomingDeliveryNotesResponse { All = service.FindIncomingDeliveryNotes(request.Sender.UserId.Value, request.IncludeOnlyDrafts, request.MaxNotes) };
        }
    }
}

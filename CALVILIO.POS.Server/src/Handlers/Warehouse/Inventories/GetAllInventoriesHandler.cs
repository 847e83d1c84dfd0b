/*
 * Lists inventories for the sending user, narrowed to drafts when the request asks for only those;
 * both the user id and the draft flag go to the service, which does the filtering.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class GetAllInventoriesHandler(IWarehouseDocumentService service) : AutoCommitMessageHandler<GetAllInventoriesRequest>
{
    protected override AbstractMessage Process(GetAllInventoriesRequest request)
    {
        return new GetAllInventoriesResponse
        {
            All = service.FindInventories(request.Sender.UserId!.Value, request.IncludeOnlyDraft)
        };
    }
}

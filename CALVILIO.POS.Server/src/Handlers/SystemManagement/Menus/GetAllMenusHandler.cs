/*
 * Lists menus through IProductLoader.FindAllMenus, forwarding the request's IncludePrices flag and
 * MaxProducts limit. It wraps the result in a GetAllMenusResponse with no further filtering.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Menus;

public class
    GetAllMenusHandler : AutoCommitMessageHandler<GetAllMenusRequest>
{
    private readonly IProductLoader loader;

    public GetAllMenusHandler(IProductLoader loader) {
        this.loader = loader;
    }

    protected override AbstractMessage Process(GetAllMenusRequest request) =>
        new GetAllMenusResponse()
        {
            All = loader.FindAllMenus(request.IncludePrices, request.MaxProducts)
        };
}

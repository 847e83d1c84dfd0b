/*
 * Searches menus by free text through IProductLoader. It forwards the request's text, its
 * include-prices flag and its maximum count, and returns the loader's result unchanged in a
 * FindMenusByTextResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Menus;

public class
    FindMenusByTextHandler : AutoCommitMessageHandler<FindMenusByTextRequest>
{
    private readonly IProductLoader loader;

    public FindMenusByTextHandler(IProductLoader loader) {
        this.loader = loader;
    }

    protected override AbstractMessage Process(
        FindMenusByTextRequest request) {
        var menus = loader.FindMenusByText(request.Text, request.IncludePrices, 
            request.MaxMenus);

        return new FindMenusByTextResponse()
        {
            Menus = menus
        };
    }
}

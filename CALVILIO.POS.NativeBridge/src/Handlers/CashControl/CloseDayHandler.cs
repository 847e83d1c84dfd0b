/*
 * Handles a close-day request by running the close-day presenter with the client's cash-drawer
 * flag, then returning the cash-control actions gathered in the shared registry. The presenter
 * must run first so that any actions it leaves in the registry are read into this same response.
 */
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI;
using System.Linq;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl;

[CALVILIO.POS.NativeBridge.Handlers.UIHandler(includeEntityHeader: true)]
public class CloseDayHandler : BridgeHttpHandler<CloseDayHandler.Request, CloseDayHandler.Response>
{
    private readonly ICloseDayFromCashControlPresenter presenter;
    private readonly ICashControlActionRegistry actionRegistry;

    public CloseDayHandler(
        ICashControlActionRegistry actionRegistry,
        ICloseDayFromCashControlPresenter presenter)
    {
        this.actionRegistry = actionRegistry;
        this.presenter = presenter;
    }

    protected override Response ProcessRequest(Request request)
    {
        // The request flag is wrapped in the context unchanged, with no permission check here.
        presenter.Run(new CloseDayFromCashControlContext(request.CanOpenCashDrawers));

        return new Response
        {
            PendingActions = actionRegistry.GetAllAndDiscard().ToArray(),
        };
    }

    public class Request
    {
        public bool CanOpenCashDrawers { get; set; }
    }

    public class Response
    {
        public CALVILIO.POS.NativeBridge.Handlers.CashControl.Services.CashControlAction[]
            PendingActions
        { get; set; }
    }
}

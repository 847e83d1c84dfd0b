/*
 * Returns the actions currently held in the shared cash-control registry without running any flow,
 * so it reports only what other code has already registered there. Unlike the other cash-control
 * handlers, it is marked to omit the entity header.
 */
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI;
using System.Linq;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl;

[CALVILIO.POS.NativeBridge.Handlers.UIHandler(includeEntityHeader: false)]
public class PendingActionsHandler : BridgeHttpHandler<PendingActionsHandler.Request,
    PendingActionsHandler.Response>
{
    private readonly ICashControlActionRegistry actionRegistry;

    public PendingActionsHandler(ICashControlActionRegistry actionRegistry)
    {
        this.actionRegistry = actionRegistry;
    }

    protected override Response ProcessRequest(Request request)
    {
        return new Response
        {
            PendingActions = actionRegistry.GetAllAndDiscard().ToArray(),
        };
    }

    public class Request
    {
    }

    public class Response
    {
        public CALVILIO.POS.NativeBridge.Handlers.CashControl.Services.CashControlAction[]
            PendingActions
        { get; set; }
    }
}

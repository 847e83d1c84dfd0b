/*
 * Runs the give-change flow, which takes no input, and returns whatever cash-control actions are
 * pending in the shared registry once it finishes. The presenter is run before the registry is
 * read so that actions raised by the flow reach this same response.
 */
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI;
using System.Linq;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl;

[CALVILIO.POS.NativeBridge.Handlers.UIHandler(includeEntityHeader: true)]
public class GiveChangeHandler : BridgeHttpHandler<GiveChangeHandler.Request,
    GiveChangeHandler.Response>
{
    private readonly IGiveChangeFromCashControlPresenter presenter;
    private readonly ICashControlActionRegistry actionRegistry;

    public GiveChangeHandler(
        IGiveChangeFromCashControlPresenter presenter,
        ICashControlActionRegistry actionRegistry)
    {
        this.presenter = presenter;
        this.actionRegistry = actionRegistry;
    }

    protected override Response ProcessRequest(Request request)
    {
        presenter.Run();

        // ToArray reads the registry's actions into an array now, rather than leaving a lazy
        // sequence to be enumerated during serialization.
        return new Response
        {
            PendingActions = actionRegistry.GetAllAndDiscard().ToArray(),
        };
    }

    public class Request { }

    public class Response
    {
        public CALVILIO.POS.NativeBridge.Handlers.CashControl.Services.CashControlAction[]
            PendingActions
        { get; set; }
    }
}

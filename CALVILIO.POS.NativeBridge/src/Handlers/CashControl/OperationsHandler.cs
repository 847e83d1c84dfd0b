/*
 * Opens the cash-control operations flow. The four request flags are copied into an operations
 * context along with the amount-change hook, the presenter runs with that context, and the actions
 * left in the registry are returned afterwards. It uses the context's boolean constructor, so the
 * client's flags are taken as given rather than derived from a permission list.
 */
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI;
using System.Linq;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl;

[CALVILIO.POS.NativeBridge.Handlers.UIHandler(includeEntityHeader: true)]
public class OperationsHandler : BridgeHttpHandler<OperationsHandler.Request,
    OperationsHandler.Response>
{
    private readonly ICashControlOperationsPresenter presenter;
    private readonly ICashControlActionRegistry actionRegistry;

    public OperationsHandler(
        ICashControlOperationsPresenter presenter,
        ICashControlActionRegistry actionRegistry)
    {
        this.presenter = presenter;
        this.actionRegistry = actionRegistry;
    }

    protected override Response ProcessRequest(Request request)
    {
        // Named arguments bind each request flag to the matching context parameter by name, so a
        // change in the parameter order cannot silently swap them.
        presenter.Run(new CashControlOperationsContext(
            onAmountChanged: OnAmountChanged.Register,
            canShowStatus: request.CanShowStatus,
            canAddChange: request.CanAddChange,
            canShowAdvancedOptions: request.CanShowAdvancedOptions,
            canReset: request.CanReset));

        return new Response
        {
            PendingActions = actionRegistry.GetAllAndDiscard().ToArray(),
        };
    }

    public class Request
    {
        public bool CanShowStatus { get; set; }
        public bool CanAddChange { get; set; }
        public bool CanShowAdvancedOptions { get; set; }
        public bool CanReset { get; set; }
    }

    public class Response
    {
        public CALVILIO.POS.NativeBridge.Handlers.CashControl.Services.CashControlAction[]
            PendingActions
        { get; set; }
    }
}

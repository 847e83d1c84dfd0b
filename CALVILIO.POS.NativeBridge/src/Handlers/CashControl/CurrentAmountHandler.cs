/*
 * Reports the current cash amount by asking the cash-control service for it and copying the
 * success flag and amount into the response. No state is kept between requests.
 */
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl;

[CALVILIO.POS.NativeBridge.Handlers.UIHandler(includeEntityHeader: true)]
public class CurrentAmountHandler : BridgeHttpHandler<CurrentAmountHandler.Request,
    CurrentAmountHandler.Response>
{
    private readonly ICashControlService cashControlService;

    public CurrentAmountHandler(ICashControlService cashControlService)
    {
        this.cashControlService = cashControlService;
    }

    protected override Response ProcessRequest(Request request)
    {
        // Amount is passed back as given even when success is false, so callers should check
        // Success before using it.
        var (success, amount) = cashControlService.TryGetCurrentAmount();

        return new Response
        {
            Amount = amount,
            Success = success,
        };
    }

    public class Request { }

    public class Response
    {
        public decimal Amount { get; set; }
        public bool Success { get; set; }
    }
}

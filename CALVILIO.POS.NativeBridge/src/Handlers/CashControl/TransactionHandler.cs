/*
 * Processes a cash payment for the requested amount. It builds a single cash payment equal to that
 * amount and hands both to the transaction presenter. It then reports completion, the amount paid,
 * the change and the actions left in the registry, reading Paid and Change from the payment after
 * the presenter has run.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI;
using System.Linq;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl;

[CALVILIO.POS.NativeBridge.Handlers.UIHandler(includeEntityHeader: true)]
public class TransactionHandler : BridgeHttpHandler<TransactionHandler.Request,
    TransactionHandler.Response>
{
    private readonly ICashControlTransactionPresenter cashControlTransactionPresenter;
    private readonly ICashControlActionRegistry actionRegistry;

    public TransactionHandler(
        ICashControlTransactionPresenter cashControlTransactionPresenter,
        ICashControlActionRegistry actionRegistry
    )
    {
        this.cashControlTransactionPresenter = cashControlTransactionPresenter;
        this.actionRegistry = actionRegistry;
    }

    protected override Response ProcessRequest(Request request)
    {
        // The payment starts out exactly matching the amount due and is the only entry in the
        // array given to the presenter.
        var cashPayment = new PaymentDTO { IsCash = true, Amount = request.AmountToPay };

        var result =
            cashControlTransactionPresenter
                .Run(new CashControlTransactionContext(request.AmountToPay,
                    cashPayment.AsArray()));

        // If the payment is left unchanged, an amount of 25.00 gives Paid 25.00 and Change 0. Ok
        // reflects only whether the presenter reported the transaction completed.
        return new Response
        {
            Ok = result.IsCompleted,
            Paid = cashPayment.Amount,
            Change = cashPayment.Amount - request.AmountToPay,
            AmountToPay = request.AmountToPay,
            PendingActions = actionRegistry.GetAllAndDiscard().ToArray(),
        };
    }

    public class Request
    {
        public decimal AmountToPay { get; set; }
    }

    public class Response
    {
        public bool Ok { get; set; }
        public decimal Paid { get; set; }
        public decimal Change { get; set; }
        public decimal AmountToPay { get; set; }

        public CALVILIO.POS.NativeBridge.Handlers.CashControl.Services.CashControlAction[]
            PendingActions
        { get; set; }
    }
}

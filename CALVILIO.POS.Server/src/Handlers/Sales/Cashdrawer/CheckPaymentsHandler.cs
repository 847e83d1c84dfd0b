/*
 * Checks a set of payments against the amount due for the sender's point of sale and returns the
 * resulting status. The point of sale is loaded by id and passed, with the request's amount,
 * payments and refund flag, to a payments checker. The checker's result fields are then copied
 * into the response DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer;

public class CheckPaymentsHandler : AutoCommitMessageHandler<CheckPaymentsRequest>
{
    #region Constructor

    public CheckPaymentsHandler(IPosRepository posRepository)
    {
        this.posRepository = posRepository;
        // The checker is created here for each handler instance instead of being injected like the
        // repository.
        this.checker = new PaymentsChecker();
    }

    #endregion

    private readonly PaymentsChecker checker = null!;
    private readonly IPosRepository posRepository = null!;

    #region Overrides

    protected override AbstractMessage Process(CheckPaymentsRequest request)
    {
        var pos = posRepository.FindById(request.Sender.PosId!.Value);
        var result = checker.Check(pos, request.AmountToPay, request.Payments, request.IsRefund);

        // AmountToPay is echoed back from the request, and every other status field comes from the
        // checker's result.
        return new CheckPaymentsResponse
        {
            Result = new PaymentsStatusDTO
            {
                AmountToPay = request.AmountToPay,

                ErrorMessage = result.ErrorMessage,
                ChangeAmount = result.ChangeAmount,
                PaidAmount = result.PaidAmount,
                PendingAmount = result.PendingAmount,
                TipAmount = result.TipAmount,
                ThereIsEnoughChange = result.ThereIsEnoughChange,
            }
        };

    }
    #endregion
}

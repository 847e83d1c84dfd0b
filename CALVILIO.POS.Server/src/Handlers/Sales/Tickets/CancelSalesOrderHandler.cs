/*
 * Cancels a sales order through the sales-order service on behalf of a POS. Failure comes back as
 * a success flag and an error message in the response rather than as an exception, while printer
 * failures become a PrintError failure.
 */
using CALVILIO.POS.Bus.Common.Errors;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class CancelSalesOrderHandler : AutoCommitMessageHandler<CancelSalesOrderRequest>
{
    private readonly IPosRepository posRepository;
    private readonly ISalesOrderService service;

    public CancelSalesOrderHandler(IPosRepository posRepository, ISalesOrderService service)
    {
        this.posRepository = posRepository;
        this.service = service;
    }

    protected override AbstractMessage Process(CancelSalesOrderRequest request)
    {
        // OverridePosId takes precedence. With an override of 3 the cancellation runs for POS 3,
        // and only without one is the sender's PosId required.
        var pos = this.posRepository.FindById(request.OverridePosId ?? request.Sender.PosId!.Value);
        this.On<PrinterFailedEvent>(x => this.FailWith<PrintError>(e => e.Message = x.ErrorMessage));

        // Success and errorMessage are copied straight into the response.
        var success = this.service.Cancel(request.Sender, request.OrderId, CancelSalesOrderParams.FromPos(pos), out var errorMessage);
        return new CancelSalesOrderResponse
        {
            Success = success,
            ErrorMessage = errorMessage,
        };
    }
}

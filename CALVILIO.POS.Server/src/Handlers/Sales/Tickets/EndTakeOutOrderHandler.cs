/*
 * Ends a take-out order by creating a sales order for the ticket and returning a summary of the
 * resulting sale. Process builds the creation parameters from the request's take-out params
 * together with the sender's POS and user ids. It passes them with the ticket id to the sales
 * order service and maps whatever the service returns into a SaleDTO.
 */
using CommonMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class EndTakeOutOrderHandler : AutoCommitMessageHandler<EndTakeOutOrderRequest>
{
    private readonly ISalesOrderService salesOrderService;
    private readonly ICreateDocumentParamsFactory paramsFactory;
    private readonly ILastSaleMapper saleMapper;

    public EndTakeOutOrderHandler(
        ISalesOrderService salesOrderService, ICreateDocumentParamsFactory paramsFactory, ILastSaleMapper saleMapper)
    {
        this.salesOrderService = salesOrderService;
        this.paramsFactory = paramsFactory;
        this.saleMapper = saleMapper;
    }

    protected override CommonMessages.AbstractMessage Process(EndTakeOutOrderRequest request)
    {
        // The sender's PosId and UserId are read through Value with no check, so the request must
        // carry both.
        var createSalesOrderParams = this.paramsFactory.SalesOrderParamsFromTakeOut(
            request.Params, request.Sender.PosId.Value, request.Sender.UserId.Value);

        var result = this.salesOrderService.Create(request.Sender, request.TicketId, createSalesOrderParams);

        // The mapper gets the take-out params again next to the created order; when the result
        // holds nothing, GetValueOr puts a new empty SaleDTO in the response instead.
        return new EndTakeOutOrderResponse
        {
            Sale = result
                .Convert(o => this.saleMapper.Map(o, request.Params))
                .GetValueOr(new SaleDTO())
        };
    }
}

/*
 * Creates a sales order from a POS ticket and returns it as a sale DTO. The request parameters and
 * the sender's POS and user ids become creation parameters. The sales order service then creates
 * the order for the given ticket, and the result, which may hold no order, is mapped with the
 * last-sale mapper.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets {

    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;


    public class CreateSalesOrderFromPosHandler : AutoCommitMessageHandler<CreateSalesOrderFromPosRequest> {

        private readonly ISalesOrderService service;

        private readonly ILastSaleMapper saleMapper;

        private readonly ICreateDocumentParamsFactory paramsFactory;

        public CreateSalesOrderFromPosHandler(ISalesOrderService service, ILastSaleMapper saleMapper, ICreateDocumentParamsFactory paramsFactory) {
            this.service = service;
            this.saleMapper = saleMapper;
            this.paramsFactory = paramsFactory;
        }

        protected override AbstractMessage Process(CreateSalesOrderFromPosRequest request) {
            var createSalesOrderParams = this.paramsFactory.SalesOrderParamsFromPos(request.Params, request.Sender.PosId.Value, request.Sender.UserId.Value);

            var salesOrder = this.service.Create(request.Sender, request.TicketId, createSalesOrderParams);

            // When the service gives back no sales order, the response carries a new, empty
            // SaleDTO instead of null.
            var order = salesOrder.Convert(o => this.saleMapper.Map(o, request.Params));
            return new CreateSalesOrderFromPosResponse() {
                Sale = order.GetValueOr(new Bus.Sales.Tickets.DTOs.SaleDTO())
            };
        }
    }
}

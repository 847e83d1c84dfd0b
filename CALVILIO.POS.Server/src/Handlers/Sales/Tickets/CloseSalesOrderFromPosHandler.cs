/*
 * Turns a sales order into an invoice on a request from a POS and returns the resulting sale.
 * Invoice parameters are built from the request params plus the sender's POS and user ids. The
 * invoice service creates the invoice from the order, and the sale mapper converts that invoice
 * for the response.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;


    public class CloseSalesOrderFromPosHandler : AutoCommitMessageHandler<CloseSalesOrderFromPosRequest>
    {
        private readonly ILastSaleMapper saleMapper;
        private readonly IInvoiceService service;
        private readonly ICreateDocumentParamsFactory paramsFactory;


        public CloseSalesOrderFromPosHandler(ILastSaleMapper saleMapper, IInvoiceService service, ICreateDocumentParamsFactory paramsFactory)
        {
            this.saleMapper = saleMapper;
            this.service = service;
            this.paramsFactory = paramsFactory;
        }

        protected override AbstractMessage Process(CloseSalesOrderFromPosRequest request)
        {
            // Both Sender.PosId and Sender.UserId are read with .Value, so the sender must carry
            // both.
            var @params = this.paramsFactory.InvoiceParamsFromPos(request.Params, request.Sender.PosId.Value, request.Sender.UserId.Value);

            var invoice = service.CreateFromOrder(request.Sender, request.OrderId, @params);

            return new CloseSalesOrderFromPosResponse() { Sale = saleMapper.Map(invoice) };
        }
    }
}

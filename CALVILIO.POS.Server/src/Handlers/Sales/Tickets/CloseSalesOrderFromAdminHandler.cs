/*
 * Turns a sales order into an invoice on an admin request. Invoice parameters are built from the
 * request's params and the sender's user id, with no POS id. The invoice service then creates the
 * invoice from the order, and the empty response carries no data.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;

    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;

    public class CloseSalesOrderFromAdminHandler : AutoCommitMessageHandler<CloseSalesOrderFromAdminRequest>
    {
        private readonly IInvoiceService service;
        private readonly ICreateDocumentParamsFactory paramsFactory;

        public CloseSalesOrderFromAdminHandler(IInvoiceService service, ICreateDocumentParamsFactory paramsFactory)
        {
            this.service = service;
            this.paramsFactory = paramsFactory;
        }

        protected override AbstractMessage Process(CloseSalesOrderFromAdminRequest request)
        {
            // Sender.UserId is read with .Value, so the sender must carry a user id.
            var @params = this.paramsFactory.InvoiceParamsFromAdmin(request.Params, request.Sender.UserId.Value);

            service.CreateFromOrder(request.Sender, request.OrderId, @params);

            return new CloseSalesOrderFromAdminResponse();
        }
    }
}

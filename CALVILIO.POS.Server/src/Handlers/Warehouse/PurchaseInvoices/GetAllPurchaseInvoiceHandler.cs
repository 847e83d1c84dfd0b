using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    /// <summary>
    /// Returns the purchase invoices that the service finds for the sending user's id.
    /// </summary>
    public class GetAllPurchaseInvoiceHandler : AutoCommitMessageHandler<GetAllPurchaseInvoicesRequest>
    {
        private readonly IWarehouseDocumentService service;

        public GetAllPurchaseInvoiceHandler(IWarehouseDocumentService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetAllPurchaseInvoicesRequest request)
        {
            return new GetAllPurchaseInvoicesResponse()
            {
                All = service.FindPurchaseInvoices(request.Sender.UserId.Value)
            };
        }
    }
}

/*
 * Returns detail records for the requested purchase invoice ids from the purchase document DAO,
 * materialised into an array for the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class GetPurchaseInvoiceDetailsHandler : AutoCommitMessageHandler<GetPurchaseInvoiceDetailsRequest>
    {
        private readonly IPurchaseDocumentDAO dao;

        public GetPurchaseInvoiceDetailsHandler(IPurchaseDocumentDAO dao)
        {
            this.dao = dao;
        }

        protected override AbstractMessage Process(GetPurchaseInvoiceDetailsRequest request)
        {
            return new GetPurchaseInvoiceDetailsResponse()
            {
                Invoices = dao.GetInvoiceDetails(request.InvoiceIds).ToArray()
            };
        }
    }
}

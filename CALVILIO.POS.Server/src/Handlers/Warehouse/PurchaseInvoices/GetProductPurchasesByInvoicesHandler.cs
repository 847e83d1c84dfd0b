/*
 * Returns product purchase rows for the requested invoice ids, read directly from the purchase
 * document DAO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class GetProductPurchasesByInvoicesHandler : AutoCommitMessageHandler<GetProductPurchasesByInvoicesRequest>
    {
        private readonly IPurchaseDocumentDAO dao;

        public GetProductPurchasesByInvoicesHandler(IPurchaseDocumentDAO dao)
        {
            this.dao = dao;
        }

        protected override AbstractMessage Process(GetProductPurchasesByInvoicesRequest request)
        {
            // ToArray materialises the DAO's sequence inside Process, so any deferred query runs
            // here rather than when the response is used.
            return new GetProductPurchasesByInvoicesResponse()
            {
                ProductPurchases = dao.GetProductPurchasesByInvoiceIds(request.InvoiceIds).ToArray()
            };
        }
    }
}

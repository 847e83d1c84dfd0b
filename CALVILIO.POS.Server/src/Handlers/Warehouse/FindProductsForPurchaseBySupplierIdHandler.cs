/*
 * Lists the products available for purchase from one supplier. The supplier id from the request
 * goes directly to the loader, and its result is returned as the response's product list. Nothing
 * in this handler filters, sorts or validates the id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class FindProductsForPurchaseBySupplierIdHandler : AutoCommitMessageHandler<FindProductsForPurchaseBySupplierIdRequest>
    {
        private readonly IProductLoader loader;

        public FindProductsForPurchaseBySupplierIdHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(FindProductsForPurchaseBySupplierIdRequest request)
        {
            return new FindProductsForPurchaseBySupplierIdResponse
            {
                Products = loader.FindForPurchaseBySupplierId(request.SupplierId)
            };
        }
    }
}

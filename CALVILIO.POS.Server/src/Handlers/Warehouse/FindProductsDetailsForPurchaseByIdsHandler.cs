/*
 * Fetches purchase details for several products in one loader call, using the
 * FindDetailsForPurchase overload that takes a collection of ids. The loader's result becomes the
 * response's product list as is, with no filtering, ordering or check for missing ids done here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class FindProductsDetailsForPurchaseByIdsHandler : AutoCommitMessageHandler<FindProductsDetailsForPurchaseByIdsRequest>
    {
        private readonly IProductLoader loader;

        public FindProductsDetailsForPurchaseByIdsHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(FindProductsDetailsForPurchaseByIdsRequest request)
        {
            return new FindProductsDetailsForPurchaseByIdsResponse
            {
                Products = loader.FindDetailsForPurchase(request.ProductIds)
            };
        }
    }
}

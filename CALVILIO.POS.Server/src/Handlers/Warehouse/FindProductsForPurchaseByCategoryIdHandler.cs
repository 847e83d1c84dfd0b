/*
 * Lists the products available for purchase in one category. The category id from the request goes
 * directly to the loader, and its result is returned as the response's product list. Nothing in
 * this handler filters, sorts or validates the id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class FindProductsForPurchaseByCategoryIdHandler : AutoCommitMessageHandler<FindProductsForPurchaseByCategoryIdRequest>
    {
        private readonly IProductLoader loader;

        public FindProductsForPurchaseByCategoryIdHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(FindProductsForPurchaseByCategoryIdRequest request)
        {
            return new FindProductsForPurchaseByCategoryIdResponse
            {
                Products = loader.FindForPurchaseByCategoryId(request.CategoryId)
            };
        }
    }
}

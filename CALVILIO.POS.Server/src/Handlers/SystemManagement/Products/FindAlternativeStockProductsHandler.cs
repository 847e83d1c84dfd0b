/*
 * Returns the products that IProductLoader.FindAlternativeStockProducts finds for the request
 * text, wrapped in a FindAlternativeStockProductsResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class FindAlternativeStockProductsHandler : AutoCommitMessageHandler<FindAlternativeStockProductsRequest>
    {
        private readonly IProductLoader loader;

        public FindAlternativeStockProductsHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(FindAlternativeStockProductsRequest request)
        {
            // The text goes to the loader as received; no trimming or empty check is done here, so
            // how a blank search behaves is up to the loader.
            var products = loader.FindAlternativeStockProducts(request.Text);
            return new FindAlternativeStockProductsResponse { Products = products };
        }
    }
}

/*
 * Answers a request for stock-control products in one category by passing its category id and
 * recipe flag to the injected product loader and wrapping the loader's result in a response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products {
    public class SearchProductsForStockByCategoryIdHandler : AutoCommitMessageHandler<SearchProductsForStockByCategoryIdRequest> {

        private readonly IProductLoader loader;

        public SearchProductsForStockByCategoryIdHandler(IProductLoader loader) {
            this.loader = loader;
        }

        protected override AbstractMessage Process(SearchProductsForStockByCategoryIdRequest request) {
            // Both request values go to the loader unchanged, so any filtering by category or by
            // ExcludeRecipeAuto happens in the loader.
            var products   =  loader.SearchForStockControlByCategoryId( request.CategoryId, request.ExcludeRecipeAuto);

            return new SearchProductsForStockByCategoryIdResponse {
                Products = products
            };
        }
    }
}

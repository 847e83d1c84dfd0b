/*
 * Returns the products whose prices in the given price list the loader finds as updated since the
 * request's From value. The loader's result is placed directly in the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductPrice
{
    public class GetUpdatedProductPricesHandler : AutoCommitMessageHandler<GetUpdatedProductPricesRequest>
    {
        private readonly IProductLoader productLoader;
        
        public GetUpdatedProductPricesHandler(IProductLoader productLoader)
        {
            this.productLoader = productLoader;
        }


        protected override AbstractMessage Process(GetUpdatedProductPricesRequest request)
        {
            var products = productLoader.FindUpdatedProductPricesFrom(request.From, request.PriceListId);
            return new GetUpdatedProductPricesResponse
            {
                Products = products,
            };
        }
    }
}

/*
 * Answers a request for product prices updated from a given point by passing the request's From
 * value and price list id to the product loader and wrapping the result in the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceModication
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
            // No checks are made here; the loader's result is returned as is.
            var products = this.productLoader.FindUpdatedProductPricesFrom(request.From, request.PriceListId);

            return new GetUpdatedProductPricesResponse
            {
                Products = products
            };
        }
    }
}

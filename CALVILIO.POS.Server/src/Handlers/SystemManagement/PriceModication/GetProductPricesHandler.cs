/*
 * Answers a product prices query by asking the product price service for the prices of the
 * requested families and categories and returning them as an array.
 */
using System.Linq;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceModication
{
    public class GetProductPricesHandler : AutoCommitMessageHandler<GetProductPricesRequest>
    {
        private readonly IProductPriceService service;

        public GetProductPricesHandler(IProductPriceService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetProductPricesRequest request)
        {
            // ToArray materialises the service's sequence at this point, so if that sequence is
            // lazily evaluated, its work runs inside Process rather than when the response is
            // later read.
            return new GetProductPricesResponse { ProductPrices = service.GetProductsPricesByFamilyAndCategoryIds(request.FamilyIds, request.CategoryIds).ToArray() };
        }
    }
}

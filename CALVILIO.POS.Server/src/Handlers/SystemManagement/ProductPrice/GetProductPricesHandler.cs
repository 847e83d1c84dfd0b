/*
 * Returns product prices filtered by family and category ids. The price service does the lookup
 * and the handler only copies the result into the response.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductPrice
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
            // ToArray materialises the service's sequence, so the response holds a fixed array
            // rather than a lazily evaluated query.
            return new GetProductPricesResponse
            {
                ProductPrices = service.GetProductsPricesByFamilyAndCategoryIds(request.FamilyIds, request.CategoryIds).ToArray()
            };
        }
    }
}

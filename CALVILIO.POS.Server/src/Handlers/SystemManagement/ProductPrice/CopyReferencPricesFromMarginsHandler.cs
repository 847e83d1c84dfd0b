/*
 * Copies reference prices from margins by calling the price service's CopyPrices with the
 * request's margins and role. This differs from the prices-plus-parameters call the copy-prices
 * handler makes. The service's result is returned as the response's margins.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductPrice
{
    public class CopyReferencPricesFromMarginsHandler : AutoCommitMessageHandler<CopyReferencePricesFromMarginsRequest>
    {
        private readonly IProductPriceService service;
        
        public CopyReferencPricesFromMarginsHandler(IProductPriceService service)
        {
            this.service = service;
        }


        protected override AbstractMessage Process(CopyReferencePricesFromMarginsRequest request)
        {
            return new CopyReferencePricesFromMarginsResponse
            {
                Margins = service.CopyPrices(request.Margins, request.Role)
            };
        }
    }
}

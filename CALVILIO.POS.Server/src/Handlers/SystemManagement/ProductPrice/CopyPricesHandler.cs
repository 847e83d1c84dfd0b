/*
 * Copies prices by passing the request's prices and parameters to the price service's CopyPrices.
 * Its return value is handed back as the response's Result, and the handler holds nothing but the
 * service.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductPrice
{
    public class CopyPricesHandler : AutoCommitMessageHandler<CopyPricesRequest>
    {
        private readonly IProductPriceService service;
        
        public CopyPricesHandler(IProductPriceService service)
        {
            this.service = service;
        }


        protected override AbstractMessage Process(CopyPricesRequest request)
        {
            return new CopyPricesResponse
            {
                Result = service.CopyPrices(request.Prices, request.Params)
            };
        }
    }
}

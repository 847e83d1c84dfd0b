/*
 * Answers a copy-prices request by passing the request's prices and parameters to the price
 * modification service's copy operation and returning its output as the response's result.
 */
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceModication
{
    public class CopyPricesHandler : AutoCommitMessageHandler<CopyPricesRequest>
    {
        private readonly IProductPriceModificationService service;

        public CopyPricesHandler(IProductPriceModificationService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(CopyPricesRequest request)
        {
            // The handler only relays data between request, service and response.
            return new CopyPricesResponse { Result = service.CopyPrices(request.Prices, request.Params) };
        }
    }
}

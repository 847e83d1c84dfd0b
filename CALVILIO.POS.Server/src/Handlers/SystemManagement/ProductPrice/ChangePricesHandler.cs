/*
 * Answers a price change by passing the request's prices and parameters to the injected price
 * service. The service's return value is wrapped in the response's Result, with no validation or
 * transformation done here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductPrice
{
    public class ChangePricesHandler : AutoCommitMessageHandler<ChangePricesRequest>
    {
        private readonly IProductPriceService service;

        public ChangePricesHandler(IProductPriceService service)
        {
            this.service = service;
        }


        protected override AbstractMessage Process(ChangePricesRequest request)
        {

            return new ChangePricesResponse
            {
                Result = service.ChangePrices(request.Prices, request.Params)
            };
        }
    }
}

/*
 * Answers a change-prices request by handing the request's prices and parameters to the price
 * modification service and returning its output as the response's result.
 */
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceModication
{
    public class ChangePricesHandler : AutoCommitMessageHandler<ChangePricesRequest>
    {
        private readonly IProductPriceModificationService service;

        public ChangePricesHandler(IProductPriceModificationService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(ChangePricesRequest request)
        {
            // No checks happen here; the service alone decides what is accepted.
            return new ChangePricesResponse { Result = service.ChangePrices(request.Prices, request.Params) };
        }
    }
}

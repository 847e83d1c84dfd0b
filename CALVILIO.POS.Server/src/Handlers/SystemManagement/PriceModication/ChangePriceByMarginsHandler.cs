/*
 * Answers a change-prices-by-margins request by passing its margins and parameters to the price
 * modification service and returning the service's result as the response's margins.
 */
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceModication
{
    public class ChangePriceByMarginsHandler : AutoCommitMessageHandler<ChangePricesByMarginsRequest>
    {
        private readonly IProductPriceModificationService service;

        public ChangePriceByMarginsHandler(IProductPriceModificationService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(ChangePricesByMarginsRequest request)
        {
            // The service's return value goes into the response unchanged, so the caller receives
            // exactly what the service produced.
            return new ChangePricesByMarginsResponse { Margins = service.ChangePrices(request.Margins, request.Params) };
        }
    }
}

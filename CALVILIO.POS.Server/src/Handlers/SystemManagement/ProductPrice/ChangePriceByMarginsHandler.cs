/*
 * Answers a margin-based price change by passing the request's margins and parameters to the
 * injected price service. Whatever the service returns goes back unchanged as the response's
 * margins, and the handler keeps no state beyond that service.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductPrice
{
    public class ChangePriceByMarginsHandler : AutoCommitMessageHandler<ChangePricesByMarginsRequest>
    {
        private readonly IProductPriceService service;
        
        public ChangePriceByMarginsHandler(IProductPriceService service)
        {
            this.service = service;
        }


        protected override AbstractMessage Process(ChangePricesByMarginsRequest request)
        {
            return new ChangePricesByMarginsResponse
            {
                Margins = service.ChangePrices(request.Margins, request.Params)
            };
        }
    }
}

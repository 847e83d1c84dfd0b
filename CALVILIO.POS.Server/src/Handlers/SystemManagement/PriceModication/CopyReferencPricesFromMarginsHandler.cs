/*
 * Answers a request to copy reference prices from margins by passing the request's margins and
 * role to the service's copy operation and returning the margins it gives back.
 */
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceModication
{
    public class CopyReferencPricesFromMarginsHandler : AutoCommitMessageHandler<CopyReferencePricesFromMarginsRequest>
    {
        private readonly IProductPriceModificationService service;

        public CopyReferencPricesFromMarginsHandler(IProductPriceModificationService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(CopyReferencePricesFromMarginsRequest request)
        {
            // This calls the copy overload that takes margins and a role, not the one that takes
            // prices and parameters.
            return new CopyReferencePricesFromMarginsResponse { Margins = service.CopyPrices(request.Margins, request.Role) };
        }
    }
}

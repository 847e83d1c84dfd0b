/*
 * Reads product margins for one price list, narrowed by the family and category ids in the
 * request, through the product loader and returns them in the response.
 */
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceModication
{
    public class GetProductMarginsHandler : AutoCommitMessageHandler<GetProductMarginsRequest>
    {
        private readonly IProductLoader productLoader;

        public GetProductMarginsHandler(IProductLoader productLoader)
        {
            this.productLoader = productLoader;
        }

        protected override AbstractMessage Process(GetProductMarginsRequest request)
        {
            // The price list id and both id filters are forwarded as received, so the loader alone
            // decides how empty or null filters are treated.
            var margins = productLoader.GetProductMarginsByPriceList(request.PriceListId, request.familyIds, request.categoryIds);
            return new GetProductMarginsResponse { Margins = margins };
        }
    }
}

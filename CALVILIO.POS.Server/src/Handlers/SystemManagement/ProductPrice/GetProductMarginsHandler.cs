/*
 * Fetches product margins for one price list, limited to the request's family and category ids,
 * through the product loader. The loader's result goes into the response unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductPrice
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
            var margins = productLoader.GetProductMarginsByPriceList(request.PriceListId, request.familyIds, request.categoryIds);
            return new GetProductMarginsResponse
            {
                Margins = margins,
            };
        }
    }
}

/*
 * Returns product details for lot handling that match a text filter by passing the filter straight
 * to the product loader and wrapping its result in the response. The matching rules and
 * empty-filter behaviour live in the loader.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Lots
{
    public class GetProductsDetailsForLotsByTextHandler : AutoCommitMessageHandler<GetProductsDetailsForLotsByTextRequest>
    {
        private readonly IProductLoader loader;

        public GetProductsDetailsForLotsByTextHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(GetProductsDetailsForLotsByTextRequest request)
        {
            return new GetProductsDetailsForLotsByTextResponse { Products = loader.FindDetailsForLotsByText(request.Filter) };
        }
    }
}

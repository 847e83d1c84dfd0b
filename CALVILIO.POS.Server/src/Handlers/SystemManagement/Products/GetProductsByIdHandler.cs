/*
 * Loads several products by their ids, with IncludePrices forwarded to the loader, and returns
 * them in a GetProductsByIdResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class GetProductsByIdHandler : AutoCommitMessageHandler<GetProductsByIdRequest>
    {
        private readonly IProductLoader loader;

        public GetProductsByIdHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(GetProductsByIdRequest request)
        {
            // The id list goes to the loader unchanged; order, duplicates and unknown ids are
            // whatever the loader makes of them.
            var products = loader.FindProductsByIds(request.ProductIds, request.IncludePrices);
            return new GetProductsByIdResponse { Products = products };
        }
    }
}

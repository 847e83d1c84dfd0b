/*
 * Returns purchase details for one product id. The request's id is passed straight to the product
 * loader and its result is wrapped in the response; this handler does no checks, so whatever the
 * loader gives for an unknown id is sent back unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class FindProductForPurchaseByIdHandler : AutoCommitMessageHandler<FindProductForPurchaseByIdRequest>
    {
        private readonly IProductLoader productLoader;

        public FindProductForPurchaseByIdHandler(IProductLoader productLoader)
        {
            this.productLoader = productLoader;
        }

        protected override AbstractMessage Process(FindProductForPurchaseByIdRequest request)
        {
            return new FindProductForPurchaseByIdResponse
            {
                Product = productLoader.FindDetailsForPurchase(request.ProductId)
            };
        }
    }
}

/*
 * Returns one product's details for lot handling by passing the request id straight to the product
 * loader and wrapping its result in the response. The lookup and its behaviour for unknown ids
 * live in the loader.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Lots
{
    public class GetProductDetailsForLotsByIdHandler : AutoCommitMessageHandler<GetProductDetailsForLotsByIdRequest>
    {
        private readonly IProductLoader loader;

        public GetProductDetailsForLotsByIdHandler(IProductLoader loader)
        {
            this.loader = loader;
        }
        
        protected override AbstractMessage Process(GetProductDetailsForLotsByIdRequest request)
        {
            return new GetProductDetailsForLotsByIdResponse { Product = loader.FindDetailsForLotsById(request.Id) };
        }
    }
}

/*
 * Looks up a product's production details by warehouse id and product id through the product
 * loader.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Productions
{
    public class FindProductDetailsFroProductionByIdHandler : AutoCommitMessageHandler<FindProductDetailsForProductionByIdRequest>
    {
        private readonly IProductLoader loader;

        public FindProductDetailsFroProductionByIdHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(FindProductDetailsForProductionByIdRequest request)
        {
            // A null result from the loader is replaced with an empty
            // ProductDetailsForProductionDTO. The response therefore always carries a Product
            // object, and a missing product shows up as an empty one.
            return new FindProductDetailsForProductionByIdResponse()
            {
                Product = loader.FindDetailsForProductionById(request.WarehouseId, request.ProductId) ?? new ProductDetailsForProductionDTO()
            };
        }
    }
}

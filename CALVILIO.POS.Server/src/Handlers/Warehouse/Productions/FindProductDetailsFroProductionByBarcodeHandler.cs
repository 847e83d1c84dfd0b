/*
 * Looks up a product's production details by warehouse id and barcode through the product loader.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Productions
{
    public class FindProductDetailsFroProductionByBarcodeHandler : AutoCommitMessageHandler<FindProductDetailsForProductionByBarcodeRequest>
    {
        private readonly IProductLoader loader;

        public FindProductDetailsFroProductionByBarcodeHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(FindProductDetailsForProductionByBarcodeRequest request)
        {
            // When the loader returns null, an empty ProductDetailsForProductionDTO is sent
            // instead. Product in the response is therefore never null, and a caller must
            // recognise "not found" from the empty DTO's contents.
            return new FindProductDetailsForProductionByBarcodeResponse()
            {
                Product = loader.FindDetailsForProductionByBarcode(request.WarehouseId, request.Barcode) ?? new ProductDetailsForProductionDTO()
            };
        }
    }
}

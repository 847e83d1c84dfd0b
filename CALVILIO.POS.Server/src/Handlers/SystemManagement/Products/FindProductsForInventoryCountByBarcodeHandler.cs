/*
 * Finds the products for an inventory count in one warehouse by barcode and returns them in the
 * response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class FindProductsForInventoryCountByBarcodeHandler : AutoCommitMessageHandler<FindProductsForInventoryCountByBarcodeRequest>
    {
        private readonly IProductLoader loader;

        public FindProductsForInventoryCountByBarcodeHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(FindProductsForInventoryCountByBarcodeRequest request)
        {
            // The response carries a collection rather than one product, so callers must handle
            // zero or several matches; the warehouse id goes to the loader alongside the barcode.
            var products = loader.FindForInventoryCountByBarcode(request.WarehouseId, request.Barcode);
            return new FindProductsForInventoryCountByBarcodeResponse { Products = products };
        }
    }
}

/*
 * Looks up a product by barcode for purchasing. The barcode is first resolved to a product through
 * the loader, and that product's id is then passed to a second loader call that builds the
 * purchase details returned in the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class FindProductForPurchaseByBarcodeHandler : AutoCommitMessageHandler<FindProductDetailsForPurchaseByBarcodeRequest>
    {
        private readonly IProductLoader productLoader;

        public FindProductForPurchaseByBarcodeHandler(IProductLoader productLoader)
        {
            this.productLoader = productLoader;
        }

        protected override AbstractMessage Process(FindProductDetailsForPurchaseByBarcodeRequest request)
        {
            var product = productLoader.FindByBarcode(request.Barcode);

            // An unknown barcode still gets a response. It carries a new, empty details object
            // instead of null, so callers have to inspect its contents to tell a miss from a hit.
            var productDetails = product != null
                ? productLoader.FindDetailsForPurchase(product.Id)
                : new ProductDetailsForPurchaseDTO();

            return new FindProductDetailsForPurchaseByBarcodeResponse { Product = productDetails };
        }
    }
}

/*
 * Resolves a barcode to a product and returns that product's stock-control details for one
 * warehouse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class FindProductDetailsForStockControlByBarcodeHandler :
        AutoCommitMessageHandler<FindProductDetailsForStockControlByBarcodeRequest>
    {
        private readonly IProductLoader loader;

        public FindProductDetailsForStockControlByBarcodeHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(FindProductDetailsForStockControlByBarcodeRequest request)
        {
            var product = loader.FindByBarcode(request.Barcode);
            // An unknown barcode ends here with a response whose Product is left unset, which
            // differs from the blank DTO returned further down.
            if (product == null)
            {
                return new FindProductDetailsForStockControlByBarcodeResponse();
            }
            var detailList = loader.FindDetailsForStockControl(request.WarehouseId, product.Id.AsArray(), request.ExcludeRecipeAuto);
            // SingleOrDefault turns an empty detail list into a new blank DTO, while a list with
            // more than one entry would throw InvalidOperationException.
            var result = detailList.SingleOrDefault() ?? new ProductDetailsForStockControlDTO();
            return new FindProductDetailsForStockControlByBarcodeResponse { Product = result };
        }
    }
}

/*
 * Returns the stock-control details of one product id in one warehouse, forwarding
 * ExcludeRecipeAuto to the loader.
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
    public class FindProductDetailsForStockControlByIdHandler : AutoCommitMessageHandler<FindProductDetailsForStockControlByIdRequest>
    {
        private readonly IProductLoader loader;

        public FindProductDetailsForStockControlByIdHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(FindProductDetailsForStockControlByIdRequest request)
        {
            var detailList = loader.FindDetailsForStockControl(request.WarehouseId, request.ProductId.AsArray(), request.ExcludeRecipeAuto);
            // Unlike the barcode variant there is no lookup first, so an id with no details yields
            // a blank DTO rather than an unset Product; more than one entry for the id would make
            // SingleOrDefault throw.
            var result = detailList.SingleOrDefault() ?? new ProductDetailsForStockControlDTO();
            return new FindProductDetailsForStockControlByIdResponse { Product = result };
        }
    }
}

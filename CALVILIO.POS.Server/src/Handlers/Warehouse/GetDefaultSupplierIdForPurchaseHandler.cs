/*
 * Returns the default regular supplier for buying a product into a warehouse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class GetDefaultSupplierIdForPurchaseHandler : AutoCommitMessageHandler<GetDefaultSupplierIdForPurchaseRequest>
    {
        private readonly IPurchaseInfoService service;

        public GetDefaultSupplierIdForPurchaseHandler(IPurchaseInfoService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetDefaultSupplierIdForPurchaseRequest request)
        {
            // The warehouse, product and FromDate from the request are passed unchanged to the
            // purchase info service, and the id it returns is sent back as SupplierId. This
            // handler adds no fallback or check of its own.
            var id = service.GetDefaultRegularSupplierId(request.WarehouseId, request.ProductId, request.FromDate);

            return new GetDefaultSupplierIdForPurchaseResponse
            {
                SupplierId = id
            };
        }
    }
}

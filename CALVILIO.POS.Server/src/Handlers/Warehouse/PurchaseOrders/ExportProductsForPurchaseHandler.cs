/*
 * Loads the products chosen by family, category and warehouse, and exports them for purchasing in
 * the requested format. The exported file content is returned to the caller.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class ExportProductsForPurchaseHandler : AutoCommitMessageHandler<ExportProductsForPurchaseRequest>
    {
        private readonly IProductLoader loader;
        private readonly IWarehouseProductExporter exporter;

        public ExportProductsForPurchaseHandler(IProductLoader loader, IWarehouseProductExporter exporter)
        {
            this.loader = loader;
            this.exporter = exporter;
        }

        protected override AbstractMessage Process(ExportProductsForPurchaseRequest request)
        {
            var products = loader.FindToExportPurchase(request.FamilyIds, request.CategoryIds, request.WarehouseId, request.Format);
            var fileContent  = exporter.ExportForPurchase(products, request.Format);
            // Clearing the session detaches every entity the loader brought in. The file content
            // has already been built, so the response does not depend on those entities.
            UnitOfWork.CurrentSession.Clear();
            return new ExportProductsForPurchaseResponse { FileContent = fileContent };
        }
    }
}

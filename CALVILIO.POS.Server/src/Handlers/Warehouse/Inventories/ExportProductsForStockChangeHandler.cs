/*
 * Exports the same family, category and warehouse product selection as the inventory export, but
 * in the stock-change layout and with no permission check on cost prices.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class ExportProductsForStockChangeHandler(IProductLoader loader, IWarehouseProductExporter exporter)
    : AutoCommitMessageHandler<ExportProductsForStockChangeRequest>
{
    protected override AbstractMessage Process(ExportProductsForStockChangeRequest request)
    {
        var productsForInventory = loader.FindForStockControlToExport(request.FamilyIds, request.CategoryIds, request.WarehouseId, request.Format);

        // As in the inventory export, the session is cleared after loading, so the exporter sees
        // only objects already in memory.
        UnitOfWork.CurrentSession.Clear();

        return new ExportProductsForStockChangeResponse
        {
            FileContent = exporter.ExportForStockChange(productsForInventory, request.Format)
        };
    }
}

/*
 * Exports the products selected by family, category and warehouse to a file in the requested
 * format. Cost prices are included only when the sender's profile holds the inventory cost-price
 * permission.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class ExportProductsForInventoryHandler(IProductLoader loader, IWarehouseProductExporter exporter, IUserRepository userRepository)
    : AutoCommitMessageHandler<ExportProductsForInventoryRequest>
{
    protected override AbstractMessage Process(ExportProductsForInventoryRequest request)
    {
        var productsForInventory = loader.FindForStockControlToExport(request.FamilyIds, request.CategoryIds, request.WarehouseId, request.Format);

        var permissions = userRepository.FindById(request.Sender.UserId!.Value).Profile.GetPermissions();
        var hasPermission = permissions.Contains(Permission.Inventory_ShowCostPrices);

        // The session is cleared only after the products and the permission flag are in hand, so
        // the export works from objects already loaded.
        UnitOfWork.CurrentSession.Clear();

        return new ExportProductsForInventoryResponse
        {
            FileContent = exporter.ExportForInventory(productsForInventory, request.Format, hasPermission)
        };
    }
}

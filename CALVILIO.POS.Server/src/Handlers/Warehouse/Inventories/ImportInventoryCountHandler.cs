/*
 * Turns an uploaded count file into inventory count lines. The parser reads the content according
 * to its format, and the inventory service then resolves the parsed entries against the given
 * warehouse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class ImportInventoryCountHandler(IInventoryService inventoryService, IWarehouseProductParser parser)
    : AutoCommitMessageHandler<ImportInventoryCountFromRequest>
{
    protected override AbstractMessage Process(ImportInventoryCountFromRequest request)
    {
        var result = parser.ParseInventoryCount(request.Format, request.FileContent);

        return new ImportInventoryCountFromResponse
        {
            Lines = inventoryService.GetInventoryCountFor(request.WarehouseId, result)
        };
    }
}

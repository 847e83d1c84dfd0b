/*
 * Reads file bytes in a given ProductExportFormat back into typed lines, covering the same three
 * document kinds as the product exporter: inventory counts, purchases and stock changes.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Server.Services;

public interface IWarehouseProductParser
{
    InventoryCountLineInFileDTO[] ParseInventoryCount(ProductExportFormat format, byte[] fileContent);
    PurchaseLineInFileDTO[] ParsePurchase(ProductExportFormat format, byte[] fileContent);
    StockChangeLineInFileDTO[] ParseStockChange(ProductExportFormat format, byte[] fileContent);
}

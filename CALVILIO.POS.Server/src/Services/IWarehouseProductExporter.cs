/*
 * Exports product lists to a byte array in a chosen ProductExportFormat, with one entry point each
 * for inventory, purchase and stock change documents.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Server.Services;

public interface IWarehouseProductExporter
{
    /// <summary>
    /// Only the inventory export takes the expected-stock switch.
    /// </summary>
    byte[] ExportForInventory(IEnumerable<ProductToExportDTO> products, ProductExportFormat format, bool showExpectedStock);
    byte[] ExportForPurchase(IEnumerable<ProductToExportDTO> products, ProductExportFormat format);
    byte[] ExportForStockChange(IEnumerable<ProductToExportDTO> products, ProductExportFormat format);
}

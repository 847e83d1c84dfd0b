/*
 * Holds one warehouse's stock quantity for a product, as an element of
 * ProductInListStockDTO.Stocks, and defaults to zero stock and an empty name.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class ProductInListStockInWarehouseDTO
{
    public ProductInListStockInWarehouseDTO()
    {
        this.WarehouseId = 0;
        this.WarehouseName = string.Empty;
        this.Stock = decimal.Zero;
    }

    public int WarehouseId { get; set; }
    public string WarehouseName { get; set; }
    public decimal Stock { get; set; }
}

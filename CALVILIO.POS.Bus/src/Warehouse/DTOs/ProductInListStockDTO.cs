/*
 * Summarises one product's stock: size and color are stored flat as id, name and priority, with a
 * total next to a per-warehouse breakdown in Stocks. The constructor starts at zero stock with an
 * empty Stocks array, so the array is non-null until it is reassigned.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class ProductInListStockDTO
{
    public ProductInListStockDTO()
    {
        this.ProductId = 0;
        this.ProductName = string.Empty;

        this.TotalStock = decimal.Zero;
        this.SizeId = 0;
        this.SizeName = string.Empty;
        this.SizePriority = 0;
        this.ColorId = 0;
        this.ColorName = string.Empty;
        this.ColorPriority = 0;
        this.Stocks = new ProductInListStockInWarehouseDTO[] { };
    }
    public int ProductId { get; set; }
    public string ProductName { get; set; }
    public int SizeId { get; set; }
    public string SizeName { get; set; }
    public int SizePriority { get; set; }
    public int ColorId { get; set; }
    public string ColorName { get; set; }
    public int ColorPriority { get; set; }
    /// <summary>
    /// TotalStock is stored on its own, and nothing here sums Stocks into it.
    /// </summary>
    public decimal TotalStock { get; set; }
    public ProductInListStockInWarehouseDTO[] Stocks { get; set; }

}

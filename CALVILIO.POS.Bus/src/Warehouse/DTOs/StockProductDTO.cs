/*
 * Links a product to a stock product, each by id and name, with zero and empty defaults.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class StockProductDTO
{
    public StockProductDTO()
    {
        ProductId = 0;
        ProductName = "";
        StockProductId = 0;
        StockProductName = "";
    }

    public int ProductId { get; set; }
    public string ProductName { get; set; }
    public int StockProductId { get; set; }
    public string StockProductName { get; set; }
}

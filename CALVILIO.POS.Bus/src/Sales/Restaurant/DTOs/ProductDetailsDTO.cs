/*
 * Gathers what is shown about one product: id, name, data sheet, current stock and stock in other
 * warehouses, prices, allergens and tags, plus its stock control mode. Every array starts empty
 * rather than null.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class ProductDetailsDTO
{
    public ProductDetailsDTO()
    {
        ProductId = 0;
        ProductName = string.Empty;
        CurrentStock = new CurrentStockDTO[] { };
        DataSheet = new ProductDataSheetDTO();
        // Stock control starts at StockControlMode.No, while the stock arrays are still created
        // empty.
        StockControlMode = StockControlMode.No;
        Prices = [];
        StockInOtherWarehouses = [];
        Allergens = [];
        Tags = [];
    }

    public ProductDataSheetDTO DataSheet { get; set; }
    public string ProductName { get; set; }

    public CurrentStockDTO[] CurrentStock { get; set; }

    public int ProductId { get; set; }

    public StockControlMode StockControlMode { get; set; }

    public SaleFormatPriceDTO[] Prices { get; set; }

    public CurrentStockDTO[] StockInOtherWarehouses { get; set; }

    public AllergenDTO[] Allergens { get; set; }

    public ProductTagDTO[] Tags { get; set; }
}

/*
 * A detail line of a close-out. It holds the product with its size, colour, family and major group
 * names, plus the cost price, the quantity in sale units and the total cost price.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class WarehouseCloseOutLineDetailsDTO
{
    public WarehouseCloseOutLineDetailsDTO()
    {
        ProductId = 0;
        ProductName = "";
        FamilyName = "";
        MajorGroupName = "";
        CostPrice = decimal.Zero;
        QuantityInSaleUnit = decimal.Zero;
        // The total is its own field and starts at zero; nothing here computes it from the price
        // and quantity.
        TotalCostPrice = decimal.Zero;
        SizeName = string.Empty;
        ColorName = string.Empty;
    }

    public int ProductId { get; set; }
    public string ProductName { get; set; }
    public string SizeName { get; set; }
    public string ColorName { get; set; }
    public decimal CostPrice { get; set; }
    public decimal QuantityInSaleUnit { get; set; }
    public decimal TotalCostPrice { get; set; }
    public string FamilyName { get; set; }
    public string MajorGroupName { get; set; }
}

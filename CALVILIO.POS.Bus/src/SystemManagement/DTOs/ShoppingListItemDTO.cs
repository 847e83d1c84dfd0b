/*
 * Holds one shopping list line: the product to buy, a decimal quantity that allows fractions, and
 * free-text notes.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class ShoppingListItemDTO
{
    public ShoppingListItemDTO()
    {
        Product = new ProductDetailsForPurchaseDTO();
        Quantity = 0;
        Notes = string.Empty;
    }
    public ProductDetailsForPurchaseDTO Product { get; set; }
    public decimal Quantity { get; set; }
    public string Notes { get; set; }
}

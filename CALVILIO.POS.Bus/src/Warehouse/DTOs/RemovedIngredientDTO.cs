/*
 * Names a product and a sale format by id, plus the sale format's name, all zero or empty by
 * default.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class RemovedIngredientDTO
{
    public RemovedIngredientDTO()
    {
        ProductId = 0;
        SaleFormatId = 0;
        SaleFormatName = string.Empty;
    }

    public int ProductId { get; set; }
    public int SaleFormatId { get; set; }
    public string SaleFormatName { get; set; }
}

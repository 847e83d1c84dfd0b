/*
 * Pairs a product id with a unit id, and both start at zero.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class ProductUnitDTO
{
    public ProductUnitDTO()
    {
        this.ProductId = 0;
        this.UnitId = 0;
    }
    public int ProductId { get; set; }
    public int UnitId { get; set; }

}

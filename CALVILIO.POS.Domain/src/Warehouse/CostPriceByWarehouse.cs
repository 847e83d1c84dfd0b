/*
 * Immutable pairing of a warehouse id with a decimal cost price; both are fixed at construction
 * and neither is validated.
 */
namespace CALVILIO.POS.Domain.Warehouse
{
  public class CostPriceByWarehouse
  {
    private readonly int warehouseId;
    private readonly decimal costPrice;

    public CostPriceByWarehouse(int warehouseId, decimal costPrice)
    {
      this.warehouseId = warehouseId;
      this.costPrice = costPrice;
    }

    public int WarehouseId
    {
      get { return warehouseId; }
    }

    public decimal CostPrice
    {
      get { return costPrice; }
    }
  }
}

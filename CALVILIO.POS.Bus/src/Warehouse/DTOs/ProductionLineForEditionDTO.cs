/*
 * Holds one production line for editing: the product, a quantity in the production unit, and a
 * quantity in the stock unit. It also holds an optional ParentIndex, a shrink percentage, the
 * total cost and a per-lot split. The constructor creates every nested object and an empty lot
 * array.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class ProductionLineForEditionDTO
{
    public ProductionLineForEditionDTO()
    {
        this.Id = 0;
        this.Product = new ProducedOrConsumedProductDTO();
        this.ProductionUnit = new UnitOfMeasurementDTO();
        this.QuantityInProductionUnit = 0;
        this.StockUnit = new UnitOfMeasurementDTO();
        this.QuantityInStockUnit = 0;
        this.ParentIndex = null;
        this.ShrinkPercentage = decimal.Zero;
        this.TotalCostPrice = decimal.Zero;
        this.QuantityByLots = new QuantityByLotDTO[] { };
    }

    public int Id { get; set; }
    public ProducedOrConsumedProductDTO Product { get; set; }
    /// <summary>
    /// This quantity is nullable while QuantityInStockUnit is not, but the constructor sets it to 0
    /// rather than null.
    /// </summary>
    public decimal? QuantityInProductionUnit { get; set; }
    public UnitOfMeasurementDTO ProductionUnit { get; set; }
    public UnitOfMeasurementDTO StockUnit { get; set; }
    public decimal QuantityInStockUnit { get; set; }
    /// <summary>
    /// ParentIndex is null by default, which leaves the line with no parent index set.
    /// </summary>
    public int? ParentIndex { get; set; }
    public decimal ShrinkPercentage { get; set; }
    public decimal TotalCostPrice { get; set; }
    public QuantityByLotDTO[] QuantityByLots { get; set; }
}

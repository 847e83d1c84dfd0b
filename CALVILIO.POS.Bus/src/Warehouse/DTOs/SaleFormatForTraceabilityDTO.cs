/*
 * Describes a sale format for lot tracing: its own Id, the SaleFormatId, a name and whether lots
 * are controlled on sale.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class SaleFormatForTraceabilityDTO
{
    public SaleFormatForTraceabilityDTO()
    {
        Id = 0;
        SaleFormatId = 0;
        Name = string.Empty;
        HasLotControlOnSale = false;
    }

    public int Id { get; set; }
    public int SaleFormatId { get; set; }
    public string Name { get; set; }
    public bool HasLotControlOnSale { get; set; }
}

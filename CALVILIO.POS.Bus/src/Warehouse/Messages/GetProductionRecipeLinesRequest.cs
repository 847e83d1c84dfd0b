/*
 * Bus request naming a product, a production quantity with its unit of measurement, and a
 * warehouse; the ids and quantity default to 0 and the unit to a default DTO instance.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetProductionRecipeLinesRequest : AbstractMessage
{
    public GetProductionRecipeLinesRequest()
    {
        this.ProductId = 0;
        this.ProductionQuantity = 0;
        this.ProductionUnit = new UnitOfMeasurementDTO();
        this.WarehouseId = 0;
    }

    public int ProductId { get; set; }
    public decimal ProductionQuantity { get; set; }
    public UnitOfMeasurementDTO ProductionUnit { get; set; }
    public int WarehouseId { get; set; }
}

/*
 * Holds a stock change being edited, together with the lists the editor chooses from. These are
 * the user's warehouses, all warehouses, allowed change types, systems of measurement and
 * warehouse close dates. The constructor fills every reference with an empty array or a new
 * object, so none starts null.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class StockChangeForEditionDTO : IWithIdentity
{
    public StockChangeForEditionDTO()
    {
        Id = 0;
        // DateTime.Now is read for each instance, so every new change is dated, in local time,
        // when it is constructed.
        Date = DateTime.Now;
        Lines = Array.Empty<StockChangeLineForEditionDTO>();
        Reason = "";
        FromWarehouse = new WarehouseInListDTO();
        ToWarehouse = new WarehouseInListDTO();
        ExistingWarehousesByUser = Array.Empty<WarehouseInListDTO>();
        ExistingTypes = Array.Empty<StockChangeType>();
        Type = StockChangeType.Transfer;
        AllExistingWarehouses = Array.Empty<WarehouseInListDTO>();
        // Default is the enum's zero value. ReceptionDate stays null until it is set.
        TransferState = default;
        ReceptionDate = null;
        ExistingSystemsOfMeasurement = [];
        ExistingWarehouseCloseDates = [];
        DisableAudit = false;
    }

    public int Id { get; set; }
    public DateTime Date { get; set; }
    public string Reason { get; set; }
    public StockChangeLineForEditionDTO[] Lines { get; set; }
    public WarehouseInListDTO[] ExistingWarehousesByUser { get; set; }
    public WarehouseInListDTO FromWarehouse { get; set; }
    public WarehouseInListDTO ToWarehouse { get; set; }
    public StockChangeType[] ExistingTypes { get; set; }
    public StockChangeType Type { get; set; }
    public WarehouseInListDTO[] AllExistingWarehouses { get; set; }
    public TransferState TransferState { get; set; }
    public DateTime? ReceptionDate { get; set; }
    public SystemOfMeasurementForProductDTO[] ExistingSystemsOfMeasurement { get; set; }
    public WarehouseCloseDateDTO[] ExistingWarehouseCloseDates { get; set; }
    public bool DisableAudit { get; set; }
}

/*
 * Holds the parameters for assigning one warehouse to several sale centers in a single call; it
 * starts with no sale centers and a blank warehouse object.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SetWarehouseToMultipleSaleCentersParamsDTO
{
    public SetWarehouseToMultipleSaleCentersParamsDTO()
    {
        SaleCenters = new SaleCenterForEditionDTO[0];
        Warehouse = new WarehouseInListDTO();
    }
    public SaleCenterForEditionDTO[] SaleCenters { get; set; }
    public WarehouseInListDTO Warehouse { get; set; }
}

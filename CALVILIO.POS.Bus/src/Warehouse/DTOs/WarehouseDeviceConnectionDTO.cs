/*
 * Names a point of sale and a user, both empty strings by default.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class WarehouseDeviceConnectionDTO
{
    public WarehouseDeviceConnectionDTO()
    {
        PosName = "";
        UserName = "";
    }

    public string PosName { get; set; }
    public string UserName { get; set; }
}

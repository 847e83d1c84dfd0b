/*
 * A warehouse close-out being edited: its id, date, the chosen warehouse and the warehouses to
 * choose from.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class WarehouseCloseOutForEditionDTO : IWithIdentity
{
    public WarehouseCloseOutForEditionDTO()
    {
        Id = 0;
        // Date defaults to the local time at construction, and the warehouse list starts as an
        // empty array.
        Date = DateTime.Now;
        Warehouse = new WarehouseInListDTO();
        ExistingWarehouses = new WarehouseInListDTO[0];
    }

    public int Id { get; set; }
    public DateTime Date { get; set; }
    public WarehouseInListDTO[] ExistingWarehouses { get; set; }
    public WarehouseInListDTO Warehouse { get; set; }
}

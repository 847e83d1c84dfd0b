/*
 * Cost price tied to a warehouse, which is identified by id and name; the defaults are 0, an empty
 * name and 0.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class CostPriceByWarehouseDTO
    {
        public CostPriceByWarehouseDTO()
        {
            WarehouseId = 0;
            WarehouseName = "";
            CostPrice = 0;
        }

        public int WarehouseId { get; set; }
        public string WarehouseName { get; set; }
        public decimal CostPrice { get; set; }
    }
}

/*
 * Pairs one POS group with the warehouses it should be added to; neither starts null, and the list
 * of warehouses starts empty.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class AddPosGroupToMultipleWarehousesParamsDTO
    {
        public AddPosGroupToMultipleWarehousesParamsDTO()
        {
            Warehouses = new WarehouseForEditionDTO[0];
            PosGroup = new PosGroupInListDTO();
        }

        public WarehouseForEditionDTO[] Warehouses { get; set; }
        public PosGroupInListDTO PosGroup { get; set; }
    }
}

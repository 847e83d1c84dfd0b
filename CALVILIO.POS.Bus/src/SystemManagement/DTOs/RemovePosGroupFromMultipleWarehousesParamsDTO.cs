/*
 * Bundles one POS group with an array of warehouses; the constructor makes both non-null, an empty
 * array and a blank group, so either can be read before it is filled.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class RemovePosGroupFromMultipleWarehousesParamsDTO
    {
        public RemovePosGroupFromMultipleWarehousesParamsDTO()
        {
            Warehouses = new WarehouseForEditionDTO[0];
            PosGroup = new PosGroupInListDTO();
        }

        public WarehouseForEditionDTO[] Warehouses { get; set; }
        
        public PosGroupInListDTO PosGroup { get; set; }
    }
}

/*
 * Holds the parameters for assigning POS groups to several warehouses at once. Both arrays start
 * empty, and ValidForAllPosGroups starts true, the opposite default of the sale-center version.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{

    public class SetPosGroupsToMultipleWarehousesParamsDTO
    {
        public SetPosGroupsToMultipleWarehousesParamsDTO()
        {
            Warehouses  = [];
            ValidPosGroups = [];
            ValidForAllPosGroups = true;
        }

        public WarehouseForEditionDTO[] Warehouses { get; set; }
        public PosGroupInListDTO[] ValidPosGroups { get; set; }
        public bool ValidForAllPosGroups { get; set; }

    }
}

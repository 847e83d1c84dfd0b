/*
 * Holds the parameters for assigning POS groups to several sale centers at once: the target sale
 * centers, an all-groups flag and an explicit group list. The flag starts false, unlike the
 * warehouse version.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class SetPosGroupsToMultipleSaleCentersParamsDTO
    {
        public SetPosGroupsToMultipleSaleCentersParamsDTO()
        {
            SaleCenters =[];
            ValidForAllPosGroups = false;
            ValidPosGroups = [];
        }
        public SaleCenterForEditionDTO[] SaleCenters { get; set; }
        public bool ValidForAllPosGroups { get; set; }
        public PosGroupInListDTO[] ValidPosGroups { get; set; }
    }
}

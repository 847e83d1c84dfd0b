/*
 * Carries one POS group together with the sale centers it should be added to; neither starts null,
 * and the array starts empty.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class AddPosGroupToMultipleSaleCentersParamsDTO
    {
        public AddPosGroupToMultipleSaleCentersParamsDTO()
        {
            SaleCenters = new SaleCenterForEditionDTO[0];
            PosGroup = new PosGroupInListDTO();
        }

        public SaleCenterForEditionDTO[] SaleCenters { get; set; }
        public PosGroupInListDTO PosGroup { get; set; }
    }
}

/*
 * Bundles one POS group with an array of sale centers; the constructor makes both non-null, an
 * empty array and a blank group, so either can be read before it is filled.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class RemovePosGroupFromMultipleSaleCentersParamsDTO
    {
        public RemovePosGroupFromMultipleSaleCentersParamsDTO()
        {
            SaleCenters = new SaleCenterForEditionDTO[0];
            PosGroup = new PosGroupInListDTO();
        }

        public SaleCenterForEditionDTO[] SaleCenters { get; set; }
        
        public PosGroupInListDTO PosGroup { get; set; }
    }
}

/*
 * Holds one supplier reference code for a specific unit, given by the unit's id and name. The id
 * starts at 0 and both strings start empty.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class SupplierReferenceDTO
    {
        #region Constructors
        public SupplierReferenceDTO()
        {
            UnitId = 0;
            UnitName = string.Empty;
            SupplierReference = string.Empty;
        }
        #endregion

        #region Properties
        public int UnitId { get; set; }
        public string UnitName { get; set; }
        public string SupplierReference { get; set; }
        #endregion
    }
}

/*
 * Ties a supplier's id and fiscal name to that supplier's references and purchase conditions for a
 * product. Both arrays start empty, so a new entry has no references or conditions.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class RegularSupplierDTO
    {
        #region Constructors
        public RegularSupplierDTO()
        {
            SupplierId = 0;
            SupplierFiscalName = string.Empty;
            References = new SupplierReferenceDTO[0];
            Conditions = new PurchaseSupplierConditionDTO[0];
        }
        #endregion

        #region Properties
        public int SupplierId { get; set; }
        public string SupplierFiscalName { get; set; }
        public SupplierReferenceDTO[] References { get; set; }
        public PurchaseSupplierConditionDTO[] Conditions { get; set; }
        #endregion
    }
}

/*
 * Connects the regular-supplier validators to TableLoader. The pattern is anchored at both ends,
 * so only the two listed names match in full, and each DataRow becomes a RegularSupplierRow.
 */
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.RegularSuppliers
{
    public class RegularSupplierLoader : TableLoader<RegularSupplierRow>
    {
        public RegularSupplierLoader()
            : base(new RegularSupplierColumnsValidator(), new RegularSupplierRowValidator())
        {
        }

        protected override string TableRegexPattern => "^(proveedores habituales|regular suppliers)$";

        protected override RegularSupplierRow CreateRow(DataRow row) => new(row);
    }
}

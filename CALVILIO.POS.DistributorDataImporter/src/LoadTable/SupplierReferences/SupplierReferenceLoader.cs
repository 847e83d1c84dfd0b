/*
 * Connects the supplier-reference validators to TableLoader, and each DataRow becomes a
 * SupplierReferenceRow. The pattern is anchored, so only a table named exactly Referencias de
 * proveedor or Supplier references, in any case, is accepted.
 */
using CALVILIO.POS.DistributorDataImporter.Model;
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.SupplierReferences
{
    public class SupplierReferenceLoader : TableLoader<SupplierReferenceRow>
    {
        public SupplierReferenceLoader()
            : base(new SupplierReferenceColumnsValidator(), new SupplierReferenceRowValidator())
        {
        }

        protected override string TableRegexPattern
        {
            get { return @"^(Referencias de proveedor|Supplier references)$"; }
        }

        protected override SupplierReferenceRow CreateRow(DataRow row)
        {
            return new SupplierReferenceRow(row);
        }
    }
}

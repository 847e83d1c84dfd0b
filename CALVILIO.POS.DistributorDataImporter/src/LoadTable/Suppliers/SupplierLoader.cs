/*
 * Connects the supplier validators to TableLoader. The anchored pattern accepts only a table named
 * supplier, suppliers, proveedor or proveedores in any case, so Proveedores 2 is rejected.
 */
using CALVILIO.POS.DistributorDataImporter.Model;
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Suppliers
{
    public class SupplierLoader : TableLoader<SupplierRow>
    {
        public SupplierLoader() : base(new SupplierColumnsValidator(), new SupplierRowValidator())
        {
        }

        protected override string TableRegexPattern
        {
            get { return @"^(supplier|suppliers|proveedor|proveedores)$"; }
        }

        protected override SupplierRow CreateRow(DataRow row)
        {
            return new SupplierRow(row);
        }
    }
}

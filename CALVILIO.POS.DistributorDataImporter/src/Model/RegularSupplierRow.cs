/*
 * Exposes the two text cells of one regular-supplier row, pairing a supplier name with a product
 * name.
 */
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public class RegularSupplierRow : Row
    {
        public RegularSupplierRow(DataRow row)
            : base(row)
        {
        }

        public string SupplierName => row.GetString("Proveedor");
        public string ProductName => row.GetString("Producto");
    }
}

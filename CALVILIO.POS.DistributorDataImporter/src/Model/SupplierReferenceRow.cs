/*
 * Reads one supplier-reference row as four text cells, associating a product, a supplier and a
 * unit with a reference.
 */
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public class SupplierReferenceRow : Row
    {
        public SupplierReferenceRow(DataRow row)
            : base(row)
        {
        }

        public string ProductName => row.GetString("Producto");
        public string SupplierName => row.GetString("Proveedor");
        public string Unit => row.GetString("Unidad");
        public string Reference => row.GetString("Referencia");
    }
}

/*
 * Names the Referencias de Proveedor sheet and the four headers that SupplierReferenceRow reads
 * with the same literal strings.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public class SupplierReferencesColumn
    {
        public const string TABLE_NAME = "Referencias de Proveedor";
        public const string PRODUCT_NAME = "Producto";
        public const string SUPPLIER_NAME = "Proveedor";
        public const string UNIT = "Unidad";
        public const string REFERENCE = "Referencia";
    }
}

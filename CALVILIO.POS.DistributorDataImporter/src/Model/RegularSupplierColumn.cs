/*
 * Names the Proveedores Habituales sheet and the two headers RegularSupplierRow reads.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public class RegularSupplierColumn
    {
        public const string TABLE_NAME = "Proveedores Habituales";
        public const string SUPPLIER_NAME = "Proveedor";
        public const string PRODUCT_NAME = "Producto";
    }
}

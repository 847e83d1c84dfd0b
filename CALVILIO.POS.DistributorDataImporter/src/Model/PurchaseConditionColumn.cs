/*
 * Names the Condiciones Comerciales sheet and its headers. The values equal the literals
 * PurchaseConditionRow reads, so a renamed header must change in both places.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public class PurchaseConditionColumn
    {
        public const string TABLE_NAME = "Condiciones Comerciales";
        public const string PRODUCT_NAME = "Producto";
        public const string SUPPLIER_NAME = "Proveedor";
        public const string WAREHOUSE_NAME = "Almacén";
        public const string UNIT = "Unidad";
        public const string FROM_DATE = "Desde";
        public const string TO_DATE = "Hasta";
        public const string PRICE = "Precio";
        public const string DISCOUNT_PERCENTAGE = "Dto %";
        public const string CASH_DISCOUNT = "Dto €";
    }
}

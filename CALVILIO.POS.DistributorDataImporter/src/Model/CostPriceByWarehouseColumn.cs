/*
 * Holds the sheet name and column headers for cost prices, each row pairing a product with a
 * warehouse.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model;

public static class CostPriceByWarehouseColumn
{
    public const string TABLE_NAME = "Precios de Coste";

    public const string PRODUCT = "Producto";
    public const string WAREHOUSE = "Almacén";
    public const string COST_PRICE = "Precio Coste";
}

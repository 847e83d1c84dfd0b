/*
 * Holds the sheet name and headers for recipe rows. Each row links a product to an ingredient with
 * a quantity, a shrink percentage and two units.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model;

public static class RecipeColumn
{
    public const string TABLE_NAME = "Escandallo";

    public const string PRODUCT = "Producto";
    public const string INGREDIENT = "Ingrediente";
    public const string QUANTITY = "Cantidad";
    public const string SHRINK_PERCENTAGE = "Merma %";
    public const string PRODUCTION_UNIT = "Unidad Fabricada";
    public const string RECIPE_UNIT = "Unidad Receta";
}

/*
 * Holds the sheet name and headers for category names and texts shown in the digital menu.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model;

public static class DigitalMenuCategoryExtraInfoColumn
{
    public const string TABLE_NAME = "Textos Categorías Carta Digital";

    public const string CATEGORY_NAME = "Nombre categoría";
    public const string NAME = "Nombre en carta digital";
    public const string TEXT = "Texto en carta digital";
}

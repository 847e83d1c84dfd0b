/*
 * Holds the sheet name and column headers for the colors table, with name and value.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model;

public static class ColorColumn
{
    public const string TABLE_NAME = "Colores";

    public const string NAME = "Nombre";
    public const string VALUE = "Valor";
}

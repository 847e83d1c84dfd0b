/*
 * Holds the sheet name and column headers for predefined preparation notes, including their
 * families, categories and button appearance.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model;

public static class PredefinedNotesColumn
{
    public const string TABLE_NAME = "Notas de preparación";

    public const string TEXT = "Texto";
    public const string PRIORITY = "Prioridad";
    public const string FAMILIES = "Familias";
    public const string CATEGORIES = "Categorías";
    public const string BUTTON_TEXT = "Texto Botón";
    public const string COLOR = "Color";
    public const string IMAGE = "Imagen";
}

/*
 * Holds the sheet name and headers for product names and texts shown in the digital menu.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model;

public static class DigitalMenuProductExtraInfoColumn
{
    public const string TABLE_NAME = "Textos Productos Carta Digital";

    public const string PRODUCT_NAME = "Nombre producto";
    public const string NAME = "Nombre en carta digital";
    public const string TEXT = "Texto en carta digital";
}

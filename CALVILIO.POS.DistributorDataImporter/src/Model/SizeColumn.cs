/*
 * Holds the sheet name and single name header for sizes.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model;

public static class SizeColumn
{
    public const string TABLE_NAME = "Tallas";

    public const string NAME = "Nombre";
}

/*
 * Holds the sheet name and column headers for barcodes tied to a product, size and color
 * combination.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model;

public static class BarcodeBySizeAndColorColumn
{
    public const string TABLE_NAME = "CódigoTallaColor";

    public const string PRODUCT_NAME = "Producto";
    public const string SIZE_NAME = "Talla";
    public const string COLOR_NAME = "Color";
    public const string BARCODE = "Código Barras";
}

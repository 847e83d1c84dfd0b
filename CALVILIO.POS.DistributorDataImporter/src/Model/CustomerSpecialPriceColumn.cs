/*
 * Holds the sheet name and headers for special prices, keyed by customer and sale format, with
 * three separate price columns.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model;

public static class CustomerSpecialPriceColumn
{
    public const string TABLE_NAME = "Precios Especiales";

    public const string CUSTOMER_NAME = "Cliente";
    public const string SALEFORMAT_NAME = "Formato";

    public const string MAIN = "Precio";
    public const string ADDIN = "Añadido";
    public const string MENUITEM = "Supl. Menú";
}

/*
 * Holds the sheet name and column headers for the customer table. Each constant's text is the
 * literal header, so editing one renames that column. Several texts recur in other tables: "Nombre
 * Fiscal", "Nombre Comercial" and "CIF" appear in SupplierColumn, and "Tipo Cliente" appears in
 * PaymentMethodColumn.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model;

public static class CustomerColumn
{
    public const string TABLE_NAME = "Clientes";

    public const string FISCAL_NAME = "Nombre Fiscal";
    public const string BUSINESS_NAME = "Nombre Comercial";
    public const string CIF = "CIF";
    public const string COUNTRY = "País";
    public const string DOCUMENT_TYPE = "Tipo de Documento";
    public const string ACCOUNT_CODE = "Cuenta Contable";
    public const string PHONE = "Teléfono";
    public const string EMAIL = "Email";
    public const string CONTACT_PERSON = "Contacto";
    public const string STREET = "Dirección";
    public const string CITY = "Población";
    public const string REGION = "Provincia";
    public const string ZIP_CODE = "Código Postal";
    public const string DISCOUNT_PERCENTAGE = "% Descuento";
    public const string CARD_NUMBER = "Nº Tarjeta";
    public const string REQUIRE_CARD_IDENTIFICATION = "Requiere Id. Tarjeta";
    public const string SEND_EMAILING = "Permitir Emailing";
    /// <summary>
    /// This is the same header text as SaleCenterColumn.PRICE_LIST.
    /// </summary>
    public const string PRICE_LIST = "Tarifa";
    public const string CUSTOMER_TYPE = "Tipo Cliente";
}

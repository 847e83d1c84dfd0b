/*
 * Holds the sheet name and column headers for suppliers. These cover identity, contact, address,
 * accounting code and several document options. Each constant's text is the literal header, so the
 * long option headers must be matched exactly.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model;

public static class SupplierColumn
{
    public const string TABLE_NAME = "Proveedores";

    public const string BUSINESS_NAME = "Nombre Comercial";
    public const string FISCAL_NAME = "Nombre Fiscal";
    public const string CIF = "CIF";
    public const string PHONE = "Teléfono";
    public const string EMAIL = "Email";
    public const string WEB = "Web";
    public const string STREET = "Dirección";
    public const string CITY = "Población";
    public const string REGION = "Provincia";
    public const string ZIP_CODE = "Código Postal";
    public const string ACCOUNT_CODE = "Cuenta Contable";
    public const string NOTES = "Notas";
    /// <summary>
    /// The last four headers are full Spanish sentences rather than short labels.
    /// </summary>
    public const string APPLY_SURCHARGE = "Aplicar Recargo de Equivalencia";
    public const string SHOW_SUPPLIER_PRODUCTS_IN_PURHCASE_DOCUMENT_ONLY = "Mostrar Productos solo de este Proveedor en Documentos de Compra";
    public const string WARN_IF_PURCHASE_DOCUMENT_ALREADY_EXISTS = "Avisar al Crear un Documento de Compra con un Número de Documento Existente";
    public const string HIDE_PRICES = "Ocultar Precios al imprimir";
}

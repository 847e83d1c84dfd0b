/*
 * Default Spanish captions for the web administration's reports and certificate details, one
 * public static LocalizableString per entry, each built by passing nameof the field and its
 * default text to L. Language.DEFAULT finds these entries by reflection: it reads the public
 * static fields of Res's nested types whose type is LocalizableString. An entry therefore reaches
 * the default language only if it keeps that shape inside a nested class. Texts with {0} or {1}
 * get their values from the arguments given to Text or Localize, in order.
 */
namespace CALVILIO.POS.Common.Localization;

public static partial class Res
{
    /// <summary>
    /// Captions of the web administration. Each field's name is its key.
    /// </summary>
    public static class WA
    {
        /// <summary>
        /// Renaming a field changes its key through nameof. Translations stored under the old name
        /// then stop matching, and the default text shows instead.
        /// </summary>
        public static readonly LocalizableString WA_CANCELLATIONS_BY_USER_AND_TYPE_REPORT_UNASSIGNED = L(nameof(WA_CANCELLATIONS_BY_USER_AND_TYPE_REPORT_UNASSIGNED), "Sin asignar");
        /// <summary>
        /// Keys cannot repeat within WA, because each key is a field name. A field of the same name
        /// in another nested class, such as Pos, would share this key, and the Language constructor
        /// would keep only the last text it meets.
        /// </summary>
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_ERROR_MESSAGE = L(nameof(WA_CERTIFICATE_DETAILS_ERROR_MESSAGE), "Error al obtener los detalles del certificado: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_APPLICATION_POLICY_COUNT_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_APPLICATION_POLICY_COUNT_LBL), "Número de directivas de aplicación: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_CERTIFICATE_POLICY_COUNT_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_CERTIFICATE_POLICY_COUNT_LBL), "Número de directivas de certificado: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_CHAIN_ELEMENTS_SYNCHRONIZED_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_CHAIN_ELEMENTS_SYNCHRONIZED_LBL), "Elementos de la cadena sincronizados: {0}");
        /// <summary>
        /// Headings without placeholders, like this one, are read with no arguments.
        /// LocalizableStringExtensions.Localize then takes its one-argument Localize.Text path.
        /// </summary>
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_CHAIN_ELEMENT_INFORMATION_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_CHAIN_ELEMENT_INFORMATION_LBL), "Información de los elementos de la cadena");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_CHAIN_INFORMATION_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_CHAIN_INFORMATION_LBL), "Información de la cadena");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_CERTIFICATE_IS_VALID_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_CERTIFICATE_IS_VALID_LBL), "Certificado válido: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_CERTIFICATE_VALID_UNTIL_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_CERTIFICATE_VALID_UNTIL_LBL), "Válido hasta: {0}");
        /// <summary>
        /// Takes two arguments: the first fills {0} and the second fills {1}. A translation of this
        /// key has to keep both numbered placeholders for both values to show.
        /// </summary>
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_ERROR_STATUS_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_ERROR_STATUS_LBL), "Estado de error: {0} ({1})");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_ERROR_STATUS_LENGTH_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_ERROR_STATUS_LENGTH_LBL), "Número de estados de error: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_INFORMATION_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_INFORMATION_LBL), "Información del elemento: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_ISSUER_NAME_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_ISSUER_NAME_LBL), "Emisor: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_NUMBER_OF_CHAIN_ELEMENTS_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_NUMBER_OF_CHAIN_ELEMENTS_LBL), "Número de elementos de la cadena: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_NUMBER_OF_ELEMENT_EXTENSIONS_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_NUMBER_OF_ELEMENT_EXTENSIONS_LBL), "Número de extensiones del elemento: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_REVOCATION_FLAG_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_REVOCATION_FLAG_LBL), "Indicador de revocación: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_REVOCATION_MODE_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_REVOCATION_MODE_LBL), "Modo de revocación: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_STATUS_LENGTH_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_STATUS_LENGTH_LBL), "Número de estados: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_VERIFICATION_FLAG_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_VERIFICATION_FLAG_LBL), "Indicador de verificación: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_VERIFICATION_TIME_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_VERIFICATION_TIME_LBL), "Hora de verificación: {0}");
        /// <summary>
        /// The category, family and sales reports each repeat "Orden alfabético", "Importe" and
        /// "Unidades" under their own keys. Each report's filter can therefore be translated alone,
        /// and editing one default text leaves the others unchanged.
        /// </summary>
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_ALPHABETICAL_ORDER_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_ALPHABETICAL_ORDER_FILTER), "Orden alfabético");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_AMOUNT_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_AMOUNT_FILTER), "Importe");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_MARGINS_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_MARGINS_FILTER), "Margen");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_PROFIT_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_PROFIT_FILTER), "Beneficio");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_UDS_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_UDS_FILTER), "Unidades");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_ALPHABETICAL_ORDER_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_ALPHABETICAL_ORDER_FILTER), "Orden alfabético");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_AMOUNT_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_AMOUNT_FILTER), "Importe");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_MARGINS_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_MARGINS_FILTER), "Margen");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_PROFIT_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_PROFIT_FILTER), "Beneficio");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_UDS_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_UDS_FILTER), "Unidades");
        /// <summary>
        /// The sales reports have three filters. The margin reports by category and by family have
        /// five, adding margin and profit.
        /// </summary>
        public static readonly LocalizableString WA_PRODUCT_SALES_BY_CATEGORY_REPORT_ALPHABETICAL_ORDER_FILTER = L(nameof(WA_PRODUCT_SALES_BY_CATEGORY_REPORT_ALPHABETICAL_ORDER_FILTER), "Orden alfabético");
        public static readonly LocalizableString WA_PRODUCT_SALES_BY_CATEGORY_REPORT_AMOUNT_FILTER = L(nameof(WA_PRODUCT_SALES_BY_CATEGORY_REPORT_AMOUNT_FILTER), "Importe");
        public static readonly LocalizableString WA_PRODUCT_SALES_BY_CATEGORY_REPORT_UDS_FILTER = L(nameof(WA_PRODUCT_SALES_BY_CATEGORY_REPORT_UDS_FILTER), "Unidades");
        public static readonly LocalizableString WA_PRODUCT_SALES_REPORT_ALPHABETICAL_ORDER_FILTER = L(nameof(WA_PRODUCT_SALES_REPORT_ALPHABETICAL_ORDER_FILTER), "Orden alfabético");
        public static readonly LocalizableString WA_PRODUCT_SALES_REPORT_AMOUNT_FILTER = L(nameof(WA_PRODUCT_SALES_REPORT_AMOUNT_FILTER), "Importe");
        public static readonly LocalizableString WA_PRODUCT_SALES_REPORT_UDS_FILTER = L(nameof(WA_PRODUCT_SALES_REPORT_UDS_FILTER), "Unidades");
        /// <summary>
        /// The argument is placed after the dot, so passing "xlsx" gives "Fichajes.xlsx".
        /// </summary>
        public static readonly LocalizableString WA_WORKING_PERIODS_GENERATE_EXCEL_FILE_NAME = L(nameof(WA_WORKING_PERIODS_GENERATE_EXCEL_FILE_NAME), "Fichajes.{0}");
    }
}

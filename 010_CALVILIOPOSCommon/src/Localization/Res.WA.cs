namespace CALVILIO.POS.Common.Localization;

public static partial class Res
{
    /// <summary>
    /// Captions of the web administration. Each field's name is its key.
    /// </summary>
    public static class WA
    {
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_ERROR_MESSAGE = L(nameof(WA_CERTIFICATE_DETAILS_ERROR_MESSAGE), "Certificate details error message: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_APPLICATION_POLICY_COUNT_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_APPLICATION_POLICY_COUNT_LBL), "Certificate details message application policy count: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_CERTIFICATE_POLICY_COUNT_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_CERTIFICATE_POLICY_COUNT_LBL), "Certificate details message certificate policy count: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_CHAIN_ELEMENTS_SYNCHRONIZED_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_CHAIN_ELEMENTS_SYNCHRONIZED_LBL), "Certificate details message chain elements synchronized: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_CHAIN_ELEMENT_INFORMATION_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_CHAIN_ELEMENT_INFORMATION_LBL), "Certificate details message chain element information");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_CHAIN_INFORMATION_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_CHAIN_INFORMATION_LBL), "Certificate details message chain information");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_CERTIFICATE_IS_VALID_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_CERTIFICATE_IS_VALID_LBL), "Certificate details message element certificate is valid: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_CERTIFICATE_VALID_UNTIL_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_CERTIFICATE_VALID_UNTIL_LBL), "Certificate details message element certificate valid until: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_ERROR_STATUS_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_ERROR_STATUS_LBL), "Certificate details message element error status: {0} {1}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_ERROR_STATUS_LENGTH_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_ERROR_STATUS_LENGTH_LBL), "Certificate details message element error status length: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_INFORMATION_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_INFORMATION_LBL), "Certificate details message element information: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_ISSUER_NAME_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_ELEMENT_ISSUER_NAME_LBL), "Certificate details message element issuer name: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_NUMBER_OF_CHAIN_ELEMENTS_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_NUMBER_OF_CHAIN_ELEMENTS_LBL), "Certificate details message number of chain elements: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_NUMBER_OF_ELEMENT_EXTENSIONS_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_NUMBER_OF_ELEMENT_EXTENSIONS_LBL), "Certificate details message number of element extensions: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_REVOCATION_FLAG_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_REVOCATION_FLAG_LBL), "Certificate details message revocation flag: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_REVOCATION_MODE_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_REVOCATION_MODE_LBL), "Certificate details message revocation mode: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_STATUS_LENGTH_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_STATUS_LENGTH_LBL), "Certificate details message status length: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_VERIFICATION_FLAG_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_VERIFICATION_FLAG_LBL), "Certificate details message verification flag: {0}");
        public static readonly LocalizableString WA_CERTIFICATE_DETAILS_MESSAGE_VERIFICATION_TIME_LBL = L(nameof(WA_CERTIFICATE_DETAILS_MESSAGE_VERIFICATION_TIME_LBL), "Certificate details message verification time: {0}");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_ALPHABETICAL_ORDER_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_ALPHABETICAL_ORDER_FILTER), "Product margins by category report alphabetical order filter");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_AMOUNT_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_AMOUNT_FILTER), "Product margins by category report amount filter");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_MARGINS_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_MARGINS_FILTER), "Product margins by category report margins filter");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_PROFIT_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_PROFIT_FILTER), "Product margins by category report profit filter");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_UDS_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_UDS_FILTER), "Product margins by category report uds filter");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_ALPHABETICAL_ORDER_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_ALPHABETICAL_ORDER_FILTER), "Product margins by family report alphabetical order filter");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_AMOUNT_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_AMOUNT_FILTER), "Product margins by family report amount filter");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_MARGINS_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_MARGINS_FILTER), "Product margins by family report margins filter");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_PROFIT_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_PROFIT_FILTER), "Product margins by family report profit filter");
        public static readonly LocalizableString WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_UDS_FILTER = L(nameof(WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_UDS_FILTER), "Product margins by family report uds filter");
        public static readonly LocalizableString WA_PRODUCT_SALES_BY_CATEGORY_REPORT_ALPHABETICAL_ORDER_FILTER = L(nameof(WA_PRODUCT_SALES_BY_CATEGORY_REPORT_ALPHABETICAL_ORDER_FILTER), "Product sales by category report alphabetical order filter");
        public static readonly LocalizableString WA_PRODUCT_SALES_BY_CATEGORY_REPORT_AMOUNT_FILTER = L(nameof(WA_PRODUCT_SALES_BY_CATEGORY_REPORT_AMOUNT_FILTER), "Product sales by category report amount filter");
        public static readonly LocalizableString WA_PRODUCT_SALES_BY_CATEGORY_REPORT_UDS_FILTER = L(nameof(WA_PRODUCT_SALES_BY_CATEGORY_REPORT_UDS_FILTER), "Product sales by category report uds filter");
        public static readonly LocalizableString WA_PRODUCT_SALES_REPORT_ALPHABETICAL_ORDER_FILTER = L(nameof(WA_PRODUCT_SALES_REPORT_ALPHABETICAL_ORDER_FILTER), "Product sales report alphabetical order filter");
        public static readonly LocalizableString WA_PRODUCT_SALES_REPORT_AMOUNT_FILTER = L(nameof(WA_PRODUCT_SALES_REPORT_AMOUNT_FILTER), "Product sales report amount filter");
        public static readonly LocalizableString WA_PRODUCT_SALES_REPORT_UDS_FILTER = L(nameof(WA_PRODUCT_SALES_REPORT_UDS_FILTER), "Product sales report uds filter");
        public static readonly LocalizableString WA_WORKING_PERIODS_GENERATE_EXCEL_FILE_NAME = L(nameof(WA_WORKING_PERIODS_GENERATE_EXCEL_FILE_NAME), "Working periods generate excel file name: {0}");
    }
}

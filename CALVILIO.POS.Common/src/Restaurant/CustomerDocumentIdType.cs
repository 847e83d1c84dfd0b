/*
 * Four customer identity document kinds with localization keys; DNI is zero, so an unset type
 * reads as DNI, and Other covers any remaining kind.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant
{
    public enum CustomerDocumentIdType
    {
        [LocalizableDescription("ENUM_CUSTOMER_DOCUMENT_ID_DNI")]
        DNI = 0,

        [LocalizableDescription("ENUM_CUSTOMER_DOCUMENT_ID_CIF")]
        CIF = 1,

        [LocalizableDescription("ENUM_CUSTOMER_DOCUMENT_ID_NIE")]
        NIE = 2,

        [LocalizableDescription("ENUM_CUSTOMER_DOCUMENT_ID_OTHER")]
        Other = 3
    }
}

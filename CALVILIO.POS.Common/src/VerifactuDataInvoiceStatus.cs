/*
 * States of a Verifactu invoice submission, each with a localization key. The values run from
 * Pending at 0 to PendingRetry at 4.
 */
namespace CALVILIO.POS.Common
{
    public enum VerifactuDataInvoiceStatus
    {
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_VERIFACTU_DATA_INVOICE_STATUS_PENDING")]
        Pending,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_VERIFACTU_DATA_INVOICE_STATUS_REJECTED")]
        Rejected,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_VERIFACTU_DATA_INVOICE_STATUS_ACCEPTED")]
        Accepted,
        /// <summary>
        /// This member shares the Accepted localization key, so both show the same text although
        /// they are 2 and 3.
        /// </summary>
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_VERIFACTU_DATA_INVOICE_STATUS_ACCEPTED")]
        AcceptedWithWarnings,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_VERIFACTU_DATA_INVOICE_STATUS_PENDING_RETRY")]
        PendingRetry
    }
}

/*
 * States a TicketBAI data submission can reach, each with a localization key. Values follow
 * declaration order, from Pending at 0 to AcceptedWithWarnings at 5.
 */
namespace CALVILIO.POS.Common
{
    public enum TicketBAIDataSubmissionStatus
    {
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_TICKET_BAI_DATA_SUBMISSION_STATUS_PENDING")]
        Pending,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_TICKET_BAI_DATA_SUBMISSION_STATUS_DISCARDED")]
        Discarded,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_TICKET_BAI_DATA_SUBMISSION_STATUS_TRANSIENT_ERROR")]
        TransientError,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_TICKET_BAI_DATA_SUBMISSION_STATUS_REJECTED")]
        Rejected,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_TICKET_BAI_DATA_SUBMISSION_STATUS_ACCEPTED")]
        Accepted,
        /// <summary>
        /// This member uses the same localization key as Accepted, so both show the same text while
        /// they stay distinct values, 4 and 5, in code.
        /// </summary>
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_TICKET_BAI_DATA_SUBMISSION_STATUS_ACCEPTED")]
        AcceptedWithWarnings
    }
}

/*
 * Four states of an emailing run with localization keys; Unscheduled is zero and the default, and
 * Cancelling sits last at three, after Completed.
 */
using CALVILIO.POS.Common.Localization;


namespace CALVILIO.POS.Common.Mailing
{
    public enum EmailingState
    {
        [LocalizableDescription("ENUM_EMAILING_STATE_UNSCHEDULED")]
        Unscheduled = 0,
        [LocalizableDescription("ENUM_EMAILING_STATE_SENDING")]
        Sending = 1,
        [LocalizableDescription("ENUM_EMAILING_STATE_COMPLETED")]
        Completed = 2,
        [LocalizableDescription("ENUM_EMAILING_STATE_CANCELLING")]
        Cancelling = 3,
    }
}

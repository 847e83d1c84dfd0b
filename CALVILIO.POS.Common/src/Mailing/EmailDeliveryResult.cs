/*
 * Three email delivery outcomes with localization keys; Pending is zero, so a newly created value
 * reads as not yet delivered.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Mailing
{
    public enum EmailDeliveryResult
    {
        [LocalizableDescription("ENUM_EMAIL_DELIVERY_RESULT_PENDING")]
        Pending = 0,
        [LocalizableDescription("ENUM_EMAIL_DELIVERY_RESULT_OK")]
        OK = 1,
        [LocalizableDescription("ENUM_EMAIL_DELIVERY_RESULT_ERROR")]
        Error = 2
    }
}

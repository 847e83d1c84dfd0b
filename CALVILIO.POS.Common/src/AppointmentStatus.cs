/*
 * Lists the states an appointment can be in, each with a localization key for its text; Pending is
 * 0, the default.
 */
namespace CALVILIO.POS.Common
{
    public enum AppointmentStatus
    {
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_APPOINTMENT_STATUS_PENDING")]
        Pending,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_APPOINTMENT_STATUS_CANCELLED")]
        Cancelled,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_APPOINTMENT_STATUS_CLOSED")]
        Closed
    }
}

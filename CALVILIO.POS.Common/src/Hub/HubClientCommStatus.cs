/*
 * Two-value hub client communication result; Success is zero, so a default or unset value reads as
 * success.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Hub
{
    public enum HubClientCommStatus
    {
        [LocalizableDescription("ENUM_HUB_CLIENT_COMM_STATUS_SUCCESS")]
        Success = 0,
        [LocalizableDescription("ENUM_HUB_CLIENT_COMM_STATUS_ERROR")]
        Error = 1,
    }
}

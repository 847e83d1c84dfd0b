/*
 * Four hub communication states, each with a localization key; the explicit numbers keep each
 * value fixed if members are reordered, and Success, at zero, is the default.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Hub
{
    public enum HubCommStatus
    {
        [LocalizableDescription("ENUM_HUB_COMM_STATUS_SUCCESS")]
        Success = 0,
        [LocalizableDescription("ENUM_HUB_COMM_STATUS_ERROR")]
        Error = 1,
        [LocalizableDescription("ENUM_HUB_COMM_STATUS_PENDING")]
        Pending = 2,
        [LocalizableDescription("ENUM_HUB_COMM_STATUS_DOWNLOADING")]
        Downloading = 3,
    }
}

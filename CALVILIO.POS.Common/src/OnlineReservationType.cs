/*
 * Selects the online reservation service in use, each member tagged with a localization key for
 * display; None is 0, the default value.
 */
namespace CALVILIO.POS.Common
{
    public enum OnlineReservationType
    {
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_ONLINE_RESERVATION_TYPE_NONE")]
        None,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_ONLINE_RESERVATION_TYPE_COVERMANAGER")]
        CoverManager,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_ONLINE_RESERVATION_TYPE_SPOTLINKER")]
        Spotlinker,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_ONLINE_RESERVATION_TYPE_EVEVE")]
        Eveve,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_ONLINE_RESERVATION_TYPE_RESTOO")]
        Restoo,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_ONLINE_RESERVATION_TYPE_CUSTOM")]
        Custom,
        /// <summary>
        /// Adding a member after this one keeps the existing numbers. Inserting one earlier would
        /// shift every later value.
        /// </summary>
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_ONLINE_RESERVATION_TYPE_SEVENROOMS")]
        SevenRooms
    }
}

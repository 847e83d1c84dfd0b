/*
 * Chooses the kind of customer display, each with a localization key; None comes first, so it is
 * 0, the default.
 */
namespace CALVILIO.POS.Common.Display
{
    public enum CustomerDisplayType
    {
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_CUSTOMER_DISPLAY_NONE_TYPE")]
        None,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_CUSTOMER_DISPLAY_SERIE_TYPE")]
        Serie,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_CUSTOMER_DISPLAY_SCREEN_TYPE")]
        Screen
    }
}

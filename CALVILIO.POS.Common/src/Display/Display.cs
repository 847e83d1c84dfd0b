/*
 * Defines two display-setting enumerations, the screen saver source and the value button size,
 * whose members each carry an explicit integer and a LocalizableDescription resource key.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Display
{
    /// <summary>
    /// DBImage is 0, so an unset or default value of this enum means DBImage.
    /// </summary>
    public enum ScreenSaverType
    {
        [LocalizableDescription("ENUM_SCREENSAVER_TYPE_DB_IMAGE")]
        DBImage = 0,

        [LocalizableDescription("ENUM_SCREENSAVER_TYPE_VIDEO_URL")]
        VideoURL = 1,
        
        [LocalizableDescription("ENUM_SCREENSAVER_TYPE_IMAGE_URL")]
        ImageURL = 2
    }

    public enum ValueButtonSize
    {
        [LocalizableDescription("ENUM_BUTTON_VALUE_SIZE_SMALL")]
        Small = 0,

        [LocalizableDescription("ENUM_BUTTON_VALUE_SIZE_MEDIUM")]
        Medium = 1,

        [LocalizableDescription("ENUM_BUTTON_VALUE_SIZE_LARGE")]
        Large = 2,
    }
}

/*
 * Chooses a kitchen display's visualization mode (classic, rows, or mixed), each with a
 * localization key for its label.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

public enum KitchenDisplayVisualizationMode
{
    /// <summary>
    /// Classic is the zero value, so a default-initialized field selects it.
    /// </summary>
    [LocalizableDescription("ENUM_KITCHEN_DISPLAY_VISUALIZATION_MODE_CLASSIC")]
    Classic,

    [LocalizableDescription("ENUM_KITCHEN_DISPLAY_VISUALIZATION_MODE_ROWS")]
    Rows,

    [LocalizableDescription("ENUM_KITCHEN_DISPLAY_VISUALIZATION_MODE_MIXED")]
    Mixed,
}

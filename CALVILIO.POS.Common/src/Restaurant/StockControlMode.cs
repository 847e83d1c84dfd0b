/*
 * Sets stock control to off, on, or an alternative mode, each with a localization key for its
 * label.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

public enum StockControlMode
{
    [LocalizableDescription("ENUM_STOCK_CONTROL_MODE_NO")]
    No,

    [LocalizableDescription("ENUM_STOCK_CONTROL_MODE_YES")]
    Yes,

    [LocalizableDescription("ENUM_STOCK_CONTROL_MODE_ALTERNATIVE")]
    Alternative
}

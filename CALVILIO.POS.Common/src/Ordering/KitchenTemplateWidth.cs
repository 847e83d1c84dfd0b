/*
 * Three kitchen template line widths in columns, with localization keys; Columns33 is zero, so an
 * unset width means 33 columns.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Ordering
{
    public enum KitchenTemplateWidth
    {
        [LocalizableDescription("ENUM_KITCHEN_TEMPLATE_WIDTH_COLUMNS_33")]
        Columns33 = 0,

        [LocalizableDescription("ENUM_KITCHEN_TEMPLATE_WIDTH_COLUMNS_42")]
        Columns42 = 1,

        [LocalizableDescription("ENUM_KITCHEN_TEMPLATE_WIDTH_COLUMNS_48")]
        Columns48 = 2
    }
}

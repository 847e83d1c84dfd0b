/*
 * Three orderings for printed lines with localization keys; ByDefault is zero, so an unset value
 * keeps the default ordering.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Printing
{
    public enum LinesOrderType
    {
        [LocalizableDescription("ENUM_LINES_ORDER_TYPE_BY_DEFAULT")]
        ByDefault = 0,

        [LocalizableDescription("ENUM_LINES_ORDER_TYPE_BY_FAMILY_ORDER")]
        ByFamilyOrder = 1,

        [LocalizableDescription("ENUM_LINES_ORDER_TYPE_BY_PREPARATION_ORDER")]
        ByPreparationOrder = 2
    }
}

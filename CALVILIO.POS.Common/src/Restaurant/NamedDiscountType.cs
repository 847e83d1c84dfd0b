/*
 * Tells whether a named discount applies to a whole ticket or to a single line.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

public enum NamedDiscountType
{
    [LocalizableDescription("ENUM_NAMED_DISCOUNT_TYPE_TICKET")]
    Ticket,

    [LocalizableDescription("ENUM_NAMED_DISCOUNT_TYPE_LINE")]
    Line
}

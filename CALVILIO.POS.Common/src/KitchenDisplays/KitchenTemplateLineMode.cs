/*
 * Four line layouts for kitchen templates, each tagged with a localization key; AsTicket is zero,
 * so a template whose line mode is never set falls back to the ticket layout.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.KitchenDisplays
{
    public enum KitchenTemplateLineMode
    {
        [LocalizableDescription("ENUM_KITCHEN_TEMPLATE_LINE_MODE_AS_TICKET")]
        AsTicket = 0,

        [LocalizableDescription("ENUM_KITCHEN_TEMPLATE_LINE_MODE_GROUPED")]
        Grouped = 1,

        [LocalizableDescription("ENUM_KITCHEN_TEMPLATE_LINE_MODE_ONE_PER_UNIT")]
        OnePerUnit = 2,

        [LocalizableDescription("ENUM_KITCHEN_TEMPLATE_LINE_MODE_GROUPED_NOTES")]
        GroupedNotes = 3
    }
}

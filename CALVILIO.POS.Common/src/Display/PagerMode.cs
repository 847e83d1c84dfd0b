/*
 * Picks between two pager layouts, each with a localization key; ExternalBar is 0.
 */
namespace CALVILIO.POS.Common.Display
{
    public enum PagerMode
    {
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_PAGER_MODE_EXTERNAL_BAR")]
        ExternalBar,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_PAGER_MODE_INLINE_BUTTONS")]
        InlineButtons
    }
}

/*
 * Two label media kinds with localization keys; Gap is zero and is the default.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Printing
{
    public enum LabelMediaType
    {
        [LocalizableDescription("ENUM_LABEL_MEDIA_TYPE_GAP")]
        Gap = 0,
        [LocalizableDescription("ENUM_LABEL_MEDIA_TYPE_MARK")]
        Mark = 1
    }
}

/*
 * Two label printer languages, EPL and ZPL, with localization keys; Epl is zero.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Printing
{
    public enum LabelFormat
    {
        [LocalizableDescription("ENUM_LABEL_FORMAT_EPL")]
        Epl = 0,

        [LocalizableDescription("ENUM_LABEL_FORMAT_ZPL")]
        Zpl = 1
    }
}

/*
 * Two RDL paper sizes with localization keys; A4 is zero and is the default.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Printing
{
    public enum RdlPaperType
    {
        [LocalizableDescription("ENUM_RDL_PAPER_TYPE_A4")]
        A4 = 0,

        [LocalizableDescription("ENUM_RDL_PAPER_TYPE_A5")]
        A5 = 1
    }
}

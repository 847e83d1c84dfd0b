using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Printing
{
    /// <summary>
    /// EscPos is zero, so an unset template type reads as EscPos.
    /// </summary>
    public enum PrintTemplateType
    {
        [LocalizableDescription("ENUM_PRINT_TEMPLATE_TYPE_ESCPOS")]
        EscPos = 0,

        [LocalizableDescription("ENUM_PRINT_TEMPLATE_TYPE_RDL")]
        Rdl = 1,
        // The simplified-bill template, which gift receipts cannot be printed from.
        BillSimplified = 2
    }
}

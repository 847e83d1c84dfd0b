/*
 * Selects which fiscal reporting system applies, each with a localization key; None is 0, the
 * default value.
 */
namespace CALVILIO.POS.Common
{
    public enum FiscalSystem
    {
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_FISCAL_SYSTEM_NONE")]
        None,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_FISCAL_SYSTEM_TICKET_BAI")]
        TicketBAI,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_FISCAL_SYSTEM_VERIFACTU")]
        Verifactu
    }
}

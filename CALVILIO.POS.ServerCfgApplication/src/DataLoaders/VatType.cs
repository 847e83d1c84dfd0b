/*
 * VAT rate kinds with explicit values 0 and 1, each tagged with a localization key for display.
 */
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    public enum VatType
    {
        [LocalizableDescription("ENUM_VAT_TYPE_REDUCED")]
        Reducido = 0,
        [LocalizableDescription("ENUM_VAT_TYPE_GENERAL")]
        General = 1
    }
}

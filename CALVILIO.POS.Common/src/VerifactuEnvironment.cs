/*
 * Picks the Verifactu environment; Production is 0, so an unset value means production.
 */
namespace CALVILIO.POS.Common
{
    public enum VerifactuEnvironment
    {
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_VERIFACTU_ENVIRONMENT_PRODUCTION")]
        Production,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_VERIFACTU_ENVIRONMENT_TEST")]
        Test,
        /// <summary>
        /// None carries no localization key, unlike the members above.
        /// </summary>
        None
    }
}

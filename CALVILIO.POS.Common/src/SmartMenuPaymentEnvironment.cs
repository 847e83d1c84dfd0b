/*
 * Picks the test or production environment for smart menu payments, with localization keys; Test
 * is 0.
 */
namespace CALVILIO.POS.Common
{
    public enum SmartMenuPaymentEnvironment
    {
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_SMARTMENUPAYMENT_TEST_ENVIRONMENT")]
        Test,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_SMARTMENUPAYMENT_PRODUCTION_ENVIRONMENT")]
        Production,
    }
}

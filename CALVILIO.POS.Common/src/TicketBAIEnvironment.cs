/*
 * Picks the TicketBAI environment; Production is 0, so an unset value means production.
 */
namespace CALVILIO.POS.Common
{
    public enum TicketBAIEnvironment
    {
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_TICKET_BAI_ENVIRONMENT_PRODUCTION")]
        Production,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_TICKET_BAI_ENVIRONMENT_TEST")]
        Test,
        /// <summary>
        /// None carries no localization key, unlike the two members above.
        /// </summary>
        None
    }
}

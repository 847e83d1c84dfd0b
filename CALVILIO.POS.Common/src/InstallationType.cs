namespace CALVILIO.POS.Common
{
    /// <summary>
    /// Values are numbered from 0 in declaration order, so inserting a member shifts every later
    /// one.
    /// </summary>
    public enum InstallationType
    {
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_INSTALLATION_TYPE_HUB")]
        Hub,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_INSTALLATION_TYPE_HUB_CLIENT")]
        HubClient,
        [CALVILIO.POS.Common.Localization.LocalizableDescription("ENUM_INSTALLATION_TYPE_STANDALONE")]
        Standalone,

        // Kinds that older database migrations test for.
        Bar,
        POS,
        Stockless,
        Server,

        // A kind the module activation screen tests for.
        CashDrawerOrSlave,

        // Kinds the server tests for.
        None,
        Trial,
        Winpos,
        Control
    }
}
